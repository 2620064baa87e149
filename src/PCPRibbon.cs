/*
 * Implements the PowerPoint ribbon that tags slides with visibility flags, targets and groups, and
 * then acts on those tags. Flags, target names and group names are kept in slide tags as lists of
 * "|"-terminated entries. The presentation's own tags hold the target and group lists and the last
 * chosen required targets and groups. PowerPoint events and a 200 ms timer keep the current
 * presentation, the selection and the loaded lists in step, and for multi-slide selections cached
 * strings and booleans record which flags all slides share and which are mixed. Office callbacks
 * read that state; commands change tags, update the cache and invalidate controls so Office asks
 * again, and prepare or export use the tags to hide or delete slides.
 */
namespace PresentationControlPanel
{
    using System;
    using System.Collections;
    using Office = Microsoft.Office.Core;
    using PowerPoint = Microsoft.Office.Interop.PowerPoint;
    using Win32 = Microsoft.Win32;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows.Forms;
    using PresentationControlPanel.Constants;
    using PresentationControlPanel.DataUpgrader;
    using PresentationControlPanel.Utilities;
    using PresentationControlPanel.Licence;
    using System.Drawing.Imaging;
    using System.Drawing;
    using System.Reflection;
    using System.IO;

    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class PCPRibbon : Office.IRibbonExtensibility
    {
        /// <summary>
        /// Set in OnLoad and null until then; every invalidate method checks it, so invalidation
        /// before load does nothing.
        /// </summary>
        private Office.IRibbonUI fRibbon;

        /// <summary>
        /// The host application, taken in the constructor; its events are hooked in OnLoad and the
        /// timer polls its presentations.
        /// </summary>
        private PowerPoint.Application fPP;
        /// <summary>
        /// Presentation whose tags the ribbon reads and writes; null when none is open or after it
        /// closes, and commands check it directly or through a helper.
        /// </summary>
        private PowerPoint.Presentation fCurrentPresentation;
        /// <summary>
        /// Selection last reported by SlideSelectionChanged, set back to null whenever a
        /// presentation is loaded. PowerPoint indexes it from 1, so [1] is the first selected
        /// slide.
        /// </summary>
        private PowerPoint.SlideRange fCurrentSlideRange;

        /// <summary>
        /// Index into the target combo: 0 is the "(none)" entry and n stands for fTargets[n - 1].
        /// The group index follows the same rule against fGroups.
        /// </summary>
        private int fSelectedTargetIndex;
        private int fSelectedGroupIndex;

        /// <summary>
        /// Target and group names read from the presentation's list tags. The combos show them
        /// after a leading "(none)" entry, and the list editor is handed these same instances.
        /// </summary>
        private ArrayList fTargets;
        private ArrayList fGroups;

        /// <summary>
        /// Targets and groups chosen in the targeting dialog and stored in the last-targets and
        /// last-groups tags; prepareSlides and exportPresentation keep only slides whose tags match
        /// one of them.
        /// </summary>
        private ArrayList fRequiredTargets;
        private ArrayList fRequiredGroups;

        /// <summary>
        /// Visibility flags that every slide of a multi-slide selection carries, each followed by
        /// "|"; two shared flags A and B give "A|B|". The pressed getters read this instead of
        /// rescanning the range.
        /// </summary>
        private string fRangeVisFlags;
        /// <summary>
        /// Visibility flags that some but not all selected slides carry, in the same format;
        /// getMixedImage turns these into half icons.
        /// </summary>
        private string fRangeMixedVisFlags;

        /// <summary>
        /// True when every slide of a multi-slide selection has the selected target or group; it is
        /// only read while more than one slide is selected.
        /// </summary>
        private bool fRangeTargetEnabled;
        private bool fRangeGroupEnabled;

        /// <summary>
        /// True when some but not all selected slides have the selected group or target; a mixed
        /// state shows the toggle unpressed with a half icon.
        /// </summary>
        private bool fRangeGroupMixed;
        private bool fRangeTargetMixed;

        /// <summary>
        /// Set by GetCustomUI, which Office calls before any control callback, and read by every
        /// icon choice so the 2013 or older image set is used consistently.
        /// </summary>
        public bool PP2013 = false;

	    /// <summary>
	    /// Handed to the dialogs; prepareSlides and exportPresentation ask it whether the user is
	    /// registered in order to apply the trial slide limits.
	    /// </summary>
	    public PCPLicence licence;

        /// <summary>
        /// Polls the application so the ribbon notices a presentation becoming active or all
        /// presentations closing.
        /// </summary>
        private System.Windows.Forms.Timer fCancelCloseCheckTimer;

        /// <summary>
        /// Reads the application from Globals.PCP, so the add-in object must exist before the
        /// ribbon is built.
        /// </summary>
        public PCPRibbon()
        {
            // Initialise stuff...
            fPP = Globals.PCP.Application;

            // The lists start empty; loadPresentationData fills them when a presentation becomes
            // current.
            fTargets = new ArrayList();
            fGroups = new ArrayList();
            fRequiredTargets = new ArrayList();
            fRequiredGroups = new ArrayList();

            // The flag strings start as "" rather than null because the flag helpers compare them
            // with "" and call IndexOf on them.
            fRangeVisFlags = "";
            fRangeMixedVisFlags = "";

            licence = new PresentationControlPanel.Licence.PCPLicence();

            // Prepare a timer to periodically check the status of the current presentation again
            // along with anything else...
            fCancelCloseCheckTimer = new System.Windows.Forms.Timer();
            // A Windows Forms timer, so Tick arrives through the message loop rather than on a
            // worker thread; the interval is 200 ms.
            fCancelCloseCheckTimer.Interval = 200;
            fCancelCloseCheckTimer.Tick += new EventHandler(handleCancelCloseCheckTimer);
            // Started at once, before OnLoad, so early ticks can load presentation data while
            // fRibbon is still null and invalidation is skipped.
            fCancelCloseCheckTimer.Start();
        }

        #region IRibbonExtensibility Members

        #region GetCustomUI
        /// <summary>
        /// Office calls this once with the ribbon ID and builds the tab from the returned XML. A
        /// version string starting with "15" (PowerPoint 2013) selects the 2013 markup and icon
        /// set; any other version gets the older markup.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            // is this 2013...?
            PP2013 = fPP.Version.StartsWith("15");

            if (PP2013) {
                return GetResourceText("PresentationControlPanel.PCPRibbon_2013.xml");
            } else {
                return GetResourceText("PresentationControlPanel.PCPRibbon.xml");
            }
        }

        /// <summary>
        /// Returns the full text of the first embedded resource whose name matches, ignoring case,
        /// or null when no manifest resource matches.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i) {
                // Ordinal ignore-case comparison, so "pcpribbon.xml" and "PCPRibbon.xml" both
                // match.
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0) {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i]))) {
                        if (resourceReader != null) {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }
        #endregion GetCustomUI

        #region Event Handling functions
        /// <summary>
        /// Raised when a document window gains focus; reloading here replaces the cached lists and
        /// clears the selection whenever the user switches presentations.
        /// </summary>
        public void WindowActivate(Microsoft.Office.Interop.PowerPoint.Presentation Presentation, Microsoft.Office.Interop.PowerPoint.DocumentWindow DocumentWindow)
        {
            loadPresentationData(Presentation);
        }

        /// <summary>
        /// Rebuilds the cached range state each time the selection changes, so the toggle getters
        /// and images can answer without touching every slide.
        /// </summary>
        public void SlideSelectionChanged(Microsoft.Office.Interop.PowerPoint.SlideRange SlideRange)
        {
            // The six visibility flags whose shared or mixed state is cached for range selections;
            // a visibility toggle whose flag is missing here never shows a shared or half state.
            string[] lVisValues = new string[] {
                PCPConstants.TAGVALUE_HIDEONPRINT,
                PCPConstants.TAGVALUE_HIDEONSHOW,
                PCPConstants.TAGVALUE_HIDEONALL,
                PCPConstants.TAGVALUE_SHOWINEXPORT,
                PCPConstants.TAGVALUE_HIDEINEXPORT,
                PCPConstants.TAGVALUE_REMOVENOTES } ;

            // Loads data on demand when a selection change arrives before any presentation has
            // been made current.
            if((fCurrentPresentation == null) && (fPP.ActivePresentation != null))
                loadPresentationData(fPP.ActivePresentation);

            fCurrentSlideRange = SlideRange;

            // The drop-downs are enabled by the selection, so they are refreshed with it. That sets
            // them back to "(none)", which the range scan below then uses.
            fSelectedTargetIndex = 0;
            fSelectedGroupIndex = 0;
            invalidateLists();

            // Cleared before the scan so flags from the previous selection cannot linger; for a
            // single slide they stay empty because the getters then read that slide's tags
            // directly.
            fRangeVisFlags = "";
            fRangeMixedVisFlags = "";

            fRangeTargetEnabled = false;
            fRangeGroupEnabled = false;

            fRangeGroupMixed = false;
            fRangeTargetMixed = false;

            // Only ranges of two or more slides are scanned.
            if((fCurrentSlideRange != null) && (fCurrentSlideRange.Count > 1))
            {
                foreach(string lValue in lVisValues)
                {
                    // A flag on all slides goes into the shared string; otherwise, if at least one
                    // slide has it, into the mixed string; a flag on no slide goes into neither.
                    // Three slides with the print flag on two of them put it in
                    // fRangeMixedVisFlags only.
                    if(allSlidesHaveFlag(fCurrentSlideRange, PCPConstants.SLIDE_TAG_VISIBILITY, lValue))
                        addFlagToString(ref fRangeVisFlags, lValue);
                    else
                        if(!allSlidesDontHaveFlag(fCurrentSlideRange, PCPConstants.SLIDE_TAG_VISIBILITY, lValue))
                            addFlagToString(ref fRangeMixedVisFlags, lValue);
                }

                // With both indices just reset to 0, this checks the no-target value across the
                // range and skips groups, because the "(none)" group is an empty name.
                ScanForSameTargetsEtc() ;
            }

            // Office then re-queries the pressed, enabled and image callbacks, which read the
            // state built above.
            invalidateAllControls();
        }

        /// <summary>
        /// Only closing the tracked presentation clears the state; closing another open
        /// presentation leaves it alone.
        /// </summary>
        public void PresentationClose(Microsoft.Office.Interop.PowerPoint.Presentation Presentation)
        {
            if(Presentation.Equals(fCurrentPresentation))
                loadPresentationData(null) ;
        }

        /// <summary>
        /// Only the Export button is refreshed, because its enabled state depends on the
        /// presentation having a saved path.
        /// </summary>
        public void PresentationSave(Microsoft.Office.Interop.PowerPoint.Presentation Presentation)
        {
            // invalidate the Export command control, because the enabled state is determined
            // by whether the 'save as' option can work 'cos the presentation has been saved.
            if (fRibbon != null)
                fRibbon.InvalidateControl("cmdExport");
        }
        #endregion Event Handling functions

        #region Setup Stuff
        /// <summary>
        /// Office passes the ribbon UI here after GetCustomUI. Storing it makes invalidation work,
        /// and the application events are hooked only after fRibbon is set.
        /// </summary>
        public void OnLoad(Office.IRibbonUI ribbonUI)
        {
            fRibbon = ribbonUI;

            hookEvents();

            invalidateAllControls();
        }

        /// <summary>
        /// Each handler keeps the cached state in step with PowerPoint: activation and close reload
        /// data, selection rebuilds the range state, and save refreshes Export.
        /// </summary>
        private void hookEvents()
        {
            fPP.WindowActivate += new PowerPoint.EApplication_WindowActivateEventHandler(WindowActivate);
            fPP.SlideSelectionChanged += new PowerPoint.EApplication_SlideSelectionChangedEventHandler(SlideSelectionChanged);
            fPP.PresentationClose += new PowerPoint.EApplication_PresentationCloseEventHandler(PresentationClose);
            fPP.PresentationSave += new PowerPoint.EApplication_PresentationSaveEventHandler(PresentationSave);
        }
        #endregion Setup Stuff

        #region Helper Functions
        private bool presentationSelected() // checks if a presentation slot is selected...
        {
            return (fCurrentPresentation != null);
        }

        /// <summary>
        /// A selection reported with zero slides makes this false, which disables the per-slide
        /// toggles.
        /// </summary>
        private bool slideRangeSelected()   // checks if a slide range is selected...
        {
            return ((fCurrentPresentation != null) && ((fCurrentSlideRange != null) && (fCurrentSlideRange.Count > 0)));
        }

        /// <summary>
        /// Single-slide and range callers read different sources: the slide's own tags on one side,
        /// the cached range strings and booleans on the other.
        /// </summary>
        private bool singleSlideSelected()  // checks if there a single slide selected...
        {
            return ((fCurrentPresentation != null) && ((fCurrentSlideRange != null) && (fCurrentSlideRange.Count == 1)));
        }

        private bool rangeSelected()    // checks if a range of slides is selected...
        {
            return ((fCurrentPresentation != null) && ((fCurrentSlideRange != null) && (fCurrentSlideRange.Count > 1)));
        }

        /// <summary>
        /// A multi-slide range enables the clear button without reading any tags, while a single
        /// slide enables it only when its tag holds something. PowerPoint's Tags returns an empty
        /// string for a missing tag, so an absent tag also disables it.
        /// </summary>
        private bool shouldClearLinkBeEnabled(string aTag)  // checks if the clear link button should be enabled...
        {
            if(fCurrentSlideRange != null)
            {
                if(fCurrentSlideRange.Count >= 1)
                {
                    if(fCurrentSlideRange.Count > 1)    // if a range is selected, go ahead...
                        return true ;
                    else
                    {
                        PowerPoint.Slide lSlide = fCurrentSlideRange[1];
                        return lSlide.Tags[aTag] != "";   // check if there is an entry in the tag...
                    }
                }
                else
                    return false;
            }
            else
                return false;
        }

        // PRESENTATION TAG ROUTINES
        // these routines deal with the stuff in the presentation tag...
        private void addFlagToPresentationTag(string aTag, string aFlag)
        {
            // Appends the flag plus "|" unless it is already there; Tags.Add replaces an existing
            // tag of the same name, so the whole list is written back. "A|" with flag B becomes
            // "A|B|".
            if(fCurrentPresentation != null)
            {
                if(!isFlagInPresentationTag(aTag, aFlag))
                {
                    string lNew = fCurrentPresentation.Tags[aTag];
                    lNew += aFlag + "|";
                    fCurrentPresentation.Tags.Add(aTag, lNew);
                }
            }
        }

        /// <summary>
        /// Same substring test as isFlagInString, applied to a presentation tag; with no
        /// presentation it reports false.
        /// </summary>
        private bool isFlagInPresentationTag(string aTag, string aFlag)
        {
            if(fCurrentPresentation != null)
            {
                string lTagValue = fCurrentPresentation.Tags[aTag];

                return !((lTagValue == "") || (lTagValue.IndexOf(aFlag + "|") < 0));
            }
            else
                return false;
        }

        /// <summary>
        /// Removes every occurrence of "flag|" and deletes the tag when nothing is left, so an
        /// emptied list does not remain as an empty tag. "A|B|" minus A gives "B|"; "A|" minus A
        /// deletes the tag.
        /// </summary>
        private void removeFlagFromPresentationTag(string aTag, string aFlag)
        {
            if(fCurrentPresentation != null)
            {
                if(isFlagInPresentationTag(aTag, aFlag))
                {
                    string lExisting = fCurrentPresentation.Tags[aTag];
                    string lNew = lExisting;

                    lNew = lNew.Replace(aFlag + "|", "");

                    if(lNew != "")
                        fCurrentPresentation.Tags.Add(aTag, lNew);
                    else
                        fCurrentPresentation.Tags.Delete(aTag);
                }
            }
        }
        // PRESENTATION TAG ROUTINES - END

        private void addFlagToString(ref string aString, string aFlag)
        {
            // In-memory counterpart of the tag helpers, used for the cached range strings; a flag
            // already present is not added twice.
            if(!isFlagInString(ref aString, aFlag))
                aString += aFlag + "|";
        }

        private void removeFlagFromString(ref string aString, string aFlag)
        {
            // Replace removes every occurrence of "flag|", so the string keeps the same
            // "|"-terminated format.
            if(isFlagInString(ref aString, aFlag))
                aString = aString.Replace(aFlag + "|", "");
        }

        /// <summary>
        /// A flag counts as present when "flag|" occurs anywhere in the string; an empty string
        /// never contains one. The ref parameter is only read.
        /// </summary>
        private bool isFlagInString(ref string aString, string aFlag)
        {
            return !((aString == "") || (aString.IndexOf(aFlag + "|") < 0));
        }

        // SLIDE TAG ROUTINES - START
        private void applyFlagToTagInSlideRange(PowerPoint.SlideRange aSlideRange, string aTag, string aFlag, bool enabled)
        {
            // Does nothing without a presentation or a selection. The cached strings are updated
            // only for the visibility tag on multi-slide ranges; the target and group toggles
            // update their cached booleans in their own click handlers.
            if((fCurrentPresentation != null) && (aSlideRange != null))
            {
                // After the loop every selected slide has the same state for this flag, so the
                // flag moves into or out of the shared string and is always dropped from the mixed
                // one, which saves a full rescan.
                if((aSlideRange.Count > 1) && (aTag == PCPConstants.SLIDE_TAG_VISIBILITY))
                {
                    if(enabled)
                        addFlagToString(ref fRangeVisFlags, aFlag);
                    else
                        removeFlagFromString(ref fRangeVisFlags, aFlag);

                    removeFlagFromString(ref fRangeMixedVisFlags, aFlag);
                }

                // Writes the flag to each slide's tag through PCPUtilities; enabled adds it,
                // otherwise it is removed.
                foreach(PowerPoint.Slide aSlide in aSlideRange)
                {
                    if(enabled)
                        PCPUtilities.addFlagToTag(aSlide, aTag, aFlag);
                    else
                        PCPUtilities.removeFlagFromTag(aSlide, aTag, aFlag);
                }
            }
        }

        //...tells you what is says, clears links for a particular flag in a particular tag within the current presentation...
        private void clearAllLinksFor(string aTag, string aFlag)
        {
            // Walks every slide of the presentation, not just the selection. For the visibility
            // tag the flag is also dropped from the shared range string, so a pressed toggle does
            // not outlast the links it showed.
            if(fCurrentPresentation != null)
            {
                if((aTag == PCPConstants.SLIDE_TAG_VISIBILITY) && (fRangeVisFlags != ""))
                    removeFlagFromString(ref fRangeVisFlags, aFlag);

                foreach(PowerPoint.Slide lSlide in fCurrentPresentation.Slides)
                    PCPUtilities.removeFlagFromTag(lSlide, aTag, aFlag);
            }
        }

        private void setGroupForSlideRange(string aGroup)
        {
            // Replaces the whole groups tag on each selected slide with the single group as
            // "name|", dropping any other groups; an empty name deletes the tag instead.
            if(slideRangeSelected())
                foreach(PowerPoint.Slide lSlide in fCurrentSlideRange)
                {
                    if(aGroup == "")
                        lSlide.Tags.Delete(PCPConstants.SLIDE_TAG_GROUPS);
                    else
                        lSlide.Tags.Add(PCPConstants.SLIDE_TAG_GROUPS, aGroup + "|");
                }
        }
        // SLIDE TAG ROUTINES - END

        // OTHER TAG ROUTINES - START
        private void removeOldItemsFromSlides(ArrayList oldItems, string aSlideTag, bool showDialogs)
        {   // removes the old items from all slides, this is important...
            // Clears each listed item from every slide, optionally framed by two message boxes
            // because each item needs its own walk over the whole presentation; an empty list does
            // nothing and shows nothing.
            if(oldItems.Count > 0)
            {
                if(showDialogs)
                    MessageBox.Show("Old items need to be removed from the slides, this may take a while!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                foreach(string aItem in oldItems)
                    clearAllLinksFor(aSlideTag, aItem);

                if(showDialogs)
                    MessageBox.Show("Old items removed!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void removeOldItemsFromPresentation(ArrayList oldItems, string aTag)
        {   // removes the old items from the presentation, this is important...
            if(oldItems.Count > 0)
                foreach(string aItem in oldItems)
                    removeFlagFromPresentationTag(aItem, aTag);
        }

        /// <summary>
        /// Deletes one tag name from every slide, removing all flags stored under it at once.
        /// </summary>
        private void clearTagInPresentation(string aTag)
        {   // removes the specified tag from all slides in the presentation...
            if(fCurrentPresentation != null)
                foreach(PowerPoint.Slide lSlide in fCurrentPresentation.Slides)
                    lSlide.Tags.Delete(aTag);
        }

        /// <summary>
        /// Removes the targets, visibility and groups tags from one slide.
        /// </summary>
        private void clearAllTagsOnSlide(PowerPoint.Slide aSlide)
        {
            aSlide.Tags.Delete(PCPConstants.SLIDE_TAG_TARGETS);
            aSlide.Tags.Delete(PCPConstants.SLIDE_TAG_VISIBILITY);
            aSlide.Tags.Delete(PCPConstants.SLIDE_TAG_GROUPS);
        }

        private void clearAllTagsOnSlideRange(PowerPoint.SlideRange aSlideRange)
        {
            foreach(PowerPoint.Slide lSlide in aSlideRange)
                clearAllTagsOnSlide(lSlide);

            // The cached range state is reset with the tags, so no toggle shows pressed or half
            // for a flag, target or group that was just removed.
            fRangeVisFlags = "";
            fRangeMixedVisFlags = "";
            // Recomputes the target and group range state from the tags as they now stand.
            ScanForSameTargetsEtc();
        }

        /// <summary>
        /// Stops at the first slide without the flag. An empty range returns true, so callers use
        /// it only on ranges of two or more slides.
        /// </summary>
        private bool allSlidesHaveFlag(PowerPoint.SlideRange aSlideRange, string aTag, string aFlag)
        {
            bool lResult = true;

            foreach(PowerPoint.Slide lSlide in aSlideRange)
                if(!PCPUtilities.isFlagInTag(lSlide, aTag, aFlag))
                {
                    lResult = false;
                    break;
                }

            return lResult;
        }

        /// <summary>
        /// Mirror of allSlidesHaveFlag that stops at the first slide having the flag; used together
        /// with it to tell shared, mixed and absent apart.
        /// </summary>
        private bool allSlidesDontHaveFlag(PowerPoint.SlideRange aSlideRange, string aTag, string aFlag)
        {
            bool lResult = true;

            foreach(PowerPoint.Slide lSlide in aSlideRange)
                if(PCPUtilities.isFlagInTag(lSlide, aTag, aFlag))
                {
                    lResult = false;
                    break;
                }

            return lResult;
        }

        /// <summary>
        /// Sets at most one of the two refs and never clears them, so the caller must reset both
        /// first, as ScanForSameTargetsEtc does. An empty value, the "(none)" group, leaves both
        /// false. Target T on 2 of 3 slides fails the first test, then the second finds a slide
        /// with T, so itemMixed becomes true.
        /// </summary>
        private void ScanForSame(string aTag, string aValue, ref bool itemSet, ref bool itemMixed)
        {
            if (aValue != "")
            {
                if (allSlidesHaveFlag(fCurrentSlideRange, aTag, aValue))
                {
                    itemSet = true;
                    return;
                }

                if (!allSlidesDontHaveFlag(fCurrentSlideRange, aTag, aValue))
                {
                    itemMixed = true;
                }
            }
        }

        /// <summary>
        /// The flags are reset first because ScanForSame only ever sets them to true. It runs after
        /// selection changes, combo changes and tag clears, so the toggles' pressed and half states
        /// follow the current target and group.
        /// </summary>
        private void ScanForSameTargetsEtc()
        {
            fRangeGroupEnabled = false;
            fRangeGroupMixed = false;

            fRangeTargetEnabled = false;
            fRangeTargetMixed = false;

            if ((fCurrentSlideRange != null) && (fCurrentSlideRange.Count > 1))
            {
                ScanForSame(PCPConstants.SLIDE_TAG_TARGETS, getSelectedTarget(), ref fRangeTargetEnabled, ref fRangeTargetMixed) ;
                ScanForSame(PCPConstants.SLIDE_TAG_GROUPS, getSelectedGroup(), ref fRangeGroupEnabled, ref fRangeGroupMixed);
            }
        }
        // OTHER TAG ROUTINES - END
        #endregion Helper Functions

        #region Load / Save Functions
        private void loadPresentationData(PowerPoint.Presentation aPresentation)
        {
            // Makes the given presentation current, or none for null, forgets the selection and
            // reloads the four lists from its tags. The selection stays null until the next
            // SlideSelectionChanged.
            fCurrentPresentation = aPresentation;
            fCurrentSlideRange = null;

            // Cleared even for null, so no names from a closed presentation remain in the combos.
            fTargets.Clear();
            fGroups.Clear();
            fRequiredTargets.Clear();
            fRequiredGroups.Clear();

            if(fCurrentPresentation != null)
            {
                string lVersion = fCurrentPresentation.Tags[PCPConstants.PRESENTATION_TAG_PCPDATAVERSION];

                int lVersionInt ;

                // A missing version tag reads as an empty string, which fails to parse, so only
                // presentations that already carry a number reach the upgrade test. Older data is
                // upgraded in place; newer data is left as it is.
                if(int.TryParse(lVersion, out lVersionInt))
                {
                    if(lVersionInt < PCPConstants.VERSION_PCPDATA)
                    {
                        PCPDataUpgrader lUpgrader = new PCPDataUpgrader();
                        lUpgrader.upgradePresentationData(fCurrentPresentation);
                    }
                    else
                        if(lVersionInt > PCPConstants.VERSION_PCPDATA)  // you shouldn't get this...
                        {
                        }
                }
                else    // no dataversion, assign it...
                {
                    // Stamping the current version changes the presentation's tags, which marks it
                    // as modified.
                    fCurrentPresentation.Tags.Add(PCPConstants.PRESENTATION_TAG_PCPDATAVERSION, PCPConstants.VERSION_PCPDATA.ToString());

                    // An empty Path means the presentation has never been saved; resetting Saved
                    // stops PowerPoint from asking to save a blank presentation only because this
                    // tag was added. A saved file keeps its modified state.
                    if(fCurrentPresentation.Path == "")
                        fCurrentPresentation.Saved = Office.MsoTriState.msoTrue;    // cancel the 'save dialog' that appears when powerpoint tries to be clever...
                }

                // The lists are read after any upgrade, so they come from the upgraded tags.
                PCPUtilities.loadPresentationList(fCurrentPresentation, PCPConstants.PRESENTATION_TAG_TARGETLIST, fTargets);
                PCPUtilities.loadPresentationList(fCurrentPresentation, PCPConstants.PRESENTATION_TAG_GROUPLIST, fGroups);

                PCPUtilities.loadPresentationList(fCurrentPresentation, PCPConstants.PRESENTATION_TAG_LASTTARGETS, fRequiredTargets);
                PCPUtilities.loadPresentationList(fCurrentPresentation, PCPConstants.PRESENTATION_TAG_LASTGROUPS, fRequiredGroups);
            }

            // The combos are invalidated so Office fetches their item counts and labels from the
            // new lists, and getSelectedItemIndex* puts both back on "(none)".
            invalidateLists();
            invalidateAllControls();
        }

        /// <summary>
        /// Removes from aList every entry whose text appears in oldList, walking from the end so
        /// RemoveAt never shifts an entry still to be checked. For aList [A, B, C] and oldList [B],
        /// index 2 keeps C, index 1 removes B and index 0 keeps A.
        /// </summary>
        private void removeOldItemsFromList(ArrayList oldList, ArrayList aList)
        {
            if(aList.Count > 0)
                for(int x = aList.Count - 1; x >= 0; x--)
                    if(oldList.IndexOf(aList[x].ToString()) >= 0)
                        aList.RemoveAt(x);
        }
        #endregion Load / Save Functions

        #region Target / Group Functions
        /// <summary>
        /// forDisplay picks the label "(none)" for index 0; otherwise index 0 yields the no-target
        /// tag value, so toggling with "(none)" selected writes that value to slides like any other
        /// target. An out-of-range index shows an error and falls back to the no-target value.
        /// </summary>
        private string getSelectedTarget(bool forDisplay)
        {
            if(fSelectedTargetIndex == 0)
            {
                if(forDisplay)
                    return "(none)";
                else
                    return PCPConstants.TAGVALUE_NOTARGET;
            }
            else
                if((fSelectedTargetIndex >= 1) && (fSelectedTargetIndex <= fTargets.Count))
                    return fTargets[fSelectedTargetIndex - 1].ToString();
                else
                {
                    MessageBox.Show("Internal error in getSelectedTarget - Selected target index out of range!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return PCPConstants.TAGVALUE_NOTARGET;
                }
        }
        private string getSelectedTarget()  // returns the currently selected target name (the current dropdown value)...
        {
            return getSelectedTarget(false) ;
        }

        /// <summary>
        /// Same mapping as for targets, except that index 0 yields an empty name, which callers
        /// treat as no group: the group toggle and ScanForSame skip it.
        /// </summary>
        private string getSelectedGroup(bool forDisplay)
        {
            if(fSelectedGroupIndex == 0)
            {
                if(forDisplay)
                    return "(none)";
                else
                    return "";
            }
            else
                if((fSelectedGroupIndex >= 1) && (fSelectedGroupIndex <= fGroups.Count))
                    return fGroups[fSelectedGroupIndex - 1].ToString();
                else
                {
                    MessageBox.Show("Internal error in getSelectedGroup - Selected group index out of range!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return "";
                }
        }
        private string getSelectedGroup()   // returns the currently selected group name (the current dropdown value)...
        {
            return getSelectedGroup(false);
        }

        /// <summary>
        /// Shows the modal targeting dialog on the ribbon's own ArrayList objects, so whatever it
        /// changes in the required lists is what gets saved. Returns true only when the dialog was
        /// not cancelled, and callers run the print, show or export step only then.
        /// </summary>
        public bool setupTargetting(int targetting)
        {
            bool lContinue = false;

            using (frmTargetting lTargetting = new frmTargetting())
            {
                lTargetting.sourceGroups = fGroups;
                lTargetting.sourceTargets = fTargets;
                lTargetting.selectedGroups = fRequiredGroups;
                lTargetting.selectedTargets = fRequiredTargets;

                // The dialog icon follows the command: print, screen, and any other value takes
                // the export icon.
                if (targetting == PCPTargetting.FOR_PRINT)
                {
                    if (PP2013) {
                        lTargetting.Icon = Properties.Resources.ReadyForPrint2013;
                    } else {
                        lTargetting.Icon = Properties.Resources.ReadyForPrint;
                    }
                } else
                    if (targetting == PCPTargetting.FOR_SCREEN)
                    {
                        if (PP2013) {
                            lTargetting.Icon = Properties.Resources.ReadyForScreen2013;
                        } else {
                            lTargetting.Icon = Properties.Resources.ReadyForScreen;
                        }
                    }
                    else
                        if (PP2013) {
                            lTargetting.Icon = Properties.Resources.Export2013;
                        } else {
                            lTargetting.Icon = Properties.Resources.Export;
                        }

                lTargetting.ShowDialog();

                // Only a confirmed dialog stores the choice in the last-targets and last-groups
                // tags, so the next run starts from it.
                if (!lTargetting.cancelled)
                {
                    PCPUtilities.savePresentationList(fCurrentPresentation, PCPConstants.PRESENTATION_TAG_LASTTARGETS, fRequiredTargets, null);
                    PCPUtilities.savePresentationList(fCurrentPresentation, PCPConstants.PRESENTATION_TAG_LASTGROUPS, fRequiredGroups, null);

                    lContinue = true;
                }
            }

            return lContinue;
        }
        #endregion Target / Group Functions

        #region Control Invalidation Functions
        /// <summary>
        /// Asks Office to call back the pressed, enabled and image callbacks of each toggle and
        /// clear button; these IDs must match the ribbon XML.
        /// </summary>
        public void invalidateToggles()
        {
            if (fRibbon != null)
            {
                fRibbon.InvalidateControl("cmdToggleHideOnPrint");
                fRibbon.InvalidateControl("cmdToggleHideOnShow");
                fRibbon.InvalidateControl("cmdToggleHideFromEverything");
                fRibbon.InvalidateControl("cmdToggleRemoveNotes");
                fRibbon.InvalidateControl("cmdToggleShowInExport");
                fRibbon.InvalidateControl("cmdToggleHideInExport");

                fRibbon.InvalidateControl("cmdToggleTarget");
                fRibbon.InvalidateControl("cmdToggleGroup");

                fRibbon.InvalidateControl("cmdClearLinkToTarget");
                fRibbon.InvalidateControl("cmdClearLinkToGroup");
                fRibbon.InvalidateControl("cmdClearSlideTags");

                fRibbon.InvalidateControl("cmdClearTarget");
                fRibbon.InvalidateControl("cmdClearGroup");
                fRibbon.InvalidateControl("cmdClearPresentationTags");
                fRibbon.InvalidateControl("cmdClearPresentationTargets");
                fRibbon.InvalidateControl("cmdClearPresentationGroups");
            }
        }

        /// <summary>
        /// Refreshes the toggles plus the list editors and the inspect, export, prepare, handout
        /// and data commands; the two combos are left to invalidateLists.
        /// </summary>
        public void invalidateAllControls()
        {
            invalidateToggles();

            if (fRibbon != null)
            {
                fRibbon.InvalidateControl("cmdTargetList");
                fRibbon.InvalidateControl("cmdGroupList");

                fRibbon.InvalidateControl("cmdInspectSlides");
                fRibbon.InvalidateControl("cmdExport");
                fRibbon.InvalidateControl("cmdPrepareForPrint");
                fRibbon.InvalidateControl("cmdPrepareForShow");
                fRibbon.InvalidateControl("cmdPrintHandoutsWizard");
                fRibbon.InvalidateControl("cmdInspectData");
            }
        }

        /// <summary>
        /// Invalidating a combo makes Office fetch its item count, labels and selected index again;
        /// since getSelectedItemIndex* returns 0, this also puts both combos back on "(none)".
        /// </summary>
        public void invalidateLists()
        {
            if (fRibbon != null)
            {
                fRibbon.InvalidateControl("cboTarget");
                fRibbon.InvalidateControl("cboGroup");
            }
        }
        #endregion Control Invalidation Functions

        #region Slide Suppression Routines and Helpers
        /// <summary>
        /// An empty tag means the slide is not restricted, so it passes. Otherwise it passes when
        /// the tag holds any required name whole, between its "|" separators. A required name of
        /// "Sale" therefore does not match a tag holding "Sales|". An empty required list makes
        /// every tagged slide fail.
        /// </summary>
        private bool isForRequired(PowerPoint.Slide aSlide, ArrayList required, string aTag)
        {
            string lRecordedEntry = aSlide.Tags[aTag];
            if(lRecordedEntry == "")
                return true;

            bool lResult = false;

            foreach(string lReq in required)
            {
                // The "|" added in front lets the first entry match as well: for "Sales|Print|"
                // and the required name Print, "|Sales|Print|" contains "|Print|".
                lResult = ("|" + lRecordedEntry).Contains("|" + lReq + "|");

                if(lResult)
                    break;
            }

            return lResult;
        }

        private bool isForRequiredTarget(PowerPoint.Slide aSlide)
        {
            // The required lists are the ones filled by the targeting dialog and loaded from the
            // last-targets and last-groups tags.
            return isForRequired(aSlide, fRequiredTargets, PCPConstants.SLIDE_TAG_TARGETS);
        }

        private bool isForRequiredGroup(PowerPoint.Slide aSlide)
        {
            return isForRequired(aSlide, fRequiredGroups, PCPConstants.SLIDE_TAG_GROUPS);
        }

        /// <summary>
        /// Sets each slide's hidden state for print or show from its tags and the required lists.
        /// hideWhich is the print or the show flag, so this one routine serves both commands.
        /// </summary>
        private void prepareSlides(string hideWhich)
        {
            if (fCurrentPresentation != null)
            {
                licence.verifyOnRequestCount();
                bool lRegistered = licence.registeredUser();

                int lCount = 0;

                foreach (PowerPoint.Slide lSlide in fCurrentPresentation.Slides)
                {
                    // A slide is hidden if it has the show-in-export flag, the flag for this
                    // output or hide-from-all, or if it fails the required target or group test.
                    // Every other slide is explicitly unhidden, so hidden states from an earlier
                    // run are overwritten.
                    if (PCPUtilities.isFlagInTag(lSlide, PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_SHOWINEXPORT) ||
                        PCPUtilities.isFlagInTag(lSlide, PCPConstants.SLIDE_TAG_VISIBILITY, hideWhich) ||
                        PCPUtilities.isFlagInTag(lSlide, PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_HIDEONALL) || 
                        !isForRequiredTarget(lSlide) ||
                        !isForRequiredGroup(lSlide))
                        lSlide.SlideShowTransition.Hidden = Office.MsoTriState.msoTrue;
                    else
                        lSlide.SlideShowTransition.Hidden = Office.MsoTriState.msoFalse;

                    // The count includes the slide just processed, so with a limit of N an
                    // unregistered user gets the first N slides processed before the message and
                    // the stop; later slides keep whatever hidden state they had.
                    lCount++;
                    if (!lRegistered && lCount >= PCPConstants.DEMO_LIMIT_SLIDES_PREPARE)
                    {
                        MessageBox.Show("The trial version of Presentation Control Panel will only process the first " + PCPConstants.DEMO_LIMIT_SLIDES_PREPARE + " slides, please purchase a licence for the full version to process more!",
                            "Trial Version", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;
                    }
                }
            }
        }
        #endregion Slide Suppression Routines and Helpers

        #region Presentation Export Routines and Helpers
        /// <summary>
        /// Saves the presentation first, then strips it down in memory and writes the result under
        /// a new name with SaveAs, so the file on disk keeps every slide and tag while the open
        /// window becomes the export.
        /// </summary>
        private void exportPresentation()
        {
            if(fCurrentPresentation != null)
            {
                if(MessageBox.Show("The presentation will be modified substantially during the export process." + Environment.NewLine +
                    "To avoid losing any work, it will be saved before the export process" + Environment.NewLine +
                    "commences.  Are you ready to export now?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Saved before any deletion, so the source file keeps every slide and tag.
                    fCurrentPresentation.Save();

                    if (!licence.registeredUser())
                    {
                        MessageBox.Show("The trial version of Presentation Control Panel will only process the first " + PCPConstants.DEMO_LIMIT_SLIDES_EXPORT + " slides, please purchase a licence for the full version to process more!",
                            "Trial Version", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        // For trial users, slides are deleted from the end until the count is down
                        // to the limit, before any filtering.
                        while (fCurrentPresentation.Slides.Count > PCPConstants.DEMO_LIMIT_SLIDES_EXPORT)
                            fCurrentPresentation.Slides[fCurrentPresentation.Slides.Count].Delete();
                    } 

                    // Walks from the last slide to the first, because deleting slide s only shifts
                    // the slides after it, which have already been visited.
                    for(int s = fCurrentPresentation.Slides.Count; s > 0; s--)
                    {
                        PowerPoint.Slide lSlide = fCurrentPresentation.Slides[s];

                        // The tests run in order: excluded from export, hidden from everything,
                        // wrong target, wrong group; the first match deletes the slide.
                        if(PCPUtilities.isFlagInTag(lSlide, PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_HIDEINEXPORT))
                            lSlide.Delete();
                        else
                            if(PCPUtilities.isFlagInTag(lSlide, PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_HIDEONALL))
                                lSlide.Delete();
                            else
                                if(!isForRequiredTarget(lSlide))
                                    lSlide.Delete() ;
                                else
                                    if(!isForRequiredGroup(lSlide))
                                        lSlide.Delete() ;
                                    else
                                    {
                                        // A kept slide is hidden in the show only if it carries
                                        // the hide-on-show flag. Its target and group tags are
                                        // removed, while its visibility tag stays.
                                        if(PCPUtilities.isFlagInTag(lSlide, PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_HIDEONSHOW))
                                            lSlide.SlideShowTransition.Hidden = Office.MsoTriState.msoTrue;
                                        else
                                            lSlide.SlideShowTransition.Hidden = Office.MsoTriState.msoFalse;

                                        lSlide.Tags.Delete(PCPConstants.SLIDE_TAG_TARGETS);
                                        lSlide.Tags.Delete(PCPConstants.SLIDE_TAG_GROUPS);

                                        // With the remove-notes flag, the text of each notes-page
                                        // shape that has a text frame is deleted; the shapes
                                        // themselves stay.
                                        if(PCPUtilities.isFlagInTag(lSlide, PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_REMOVENOTES))
                                        {
                                            if(lSlide.NotesPage.Shapes.Count > 0)
                                                for(int x = lSlide.NotesPage.Shapes.Count; x > 0; x--)
                                                    if(lSlide.NotesPage.Shapes[x].HasTextFrame == Office.MsoTriState.msoTrue)
                                                        lSlide.NotesPage.Shapes[x].TextFrame.DeleteText();
                                        }
                                    }
                    }

                    // Builds the export name from the source's folder and base name and the target
                    // chosen in the targeting dialog, which the filter above used. For example, a
                    // source of C:\Decks\Talk.pptx with target Sales gives
                    // C:\Decks\Talk_ExportedForSales, and SaveAs supplies the extension.
                    string lExportedPath = System.IO.Path.GetDirectoryName(fCurrentPresentation.FullName) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileNameWithoutExtension(fCurrentPresentation.FullName);
                    // Only the first required target names the file; the no-target value gives the
                    // plain "_Exported" suffix.
                    if(fRequiredTargets[0].ToString() == PCPConstants.TAGVALUE_NOTARGET)
                        lExportedPath += "_Exported";
                    else
                        lExportedPath += "_ExportedFor" + fRequiredTargets[0].ToString();

                    // The list tags are dropped so the exported file carries no target or group
                    // lists and no last-chosen selection.
                    fCurrentPresentation.Tags.Delete(PCPConstants.PRESENTATION_TAG_TARGETLIST);
                    fCurrentPresentation.Tags.Delete(PCPConstants.PRESENTATION_TAG_GROUPLIST);

                    fCurrentPresentation.Tags.Delete(PCPConstants.PRESENTATION_TAG_LASTTARGETS);
                    fCurrentPresentation.Tags.Delete(PCPConstants.PRESENTATION_TAG_LASTGROUPS);

                    // Saves as a macro-enabled show with TrueType fonts embedded; the presentation
                    // now open under the new name is the stripped copy.
                    fCurrentPresentation.SaveAs(lExportedPath, PowerPoint.PpSaveAsFileType.ppSaveAsOpenXMLShowMacroEnabled, Office.MsoTriState.msoTrue);

                    // The reported path lacks the extension that SaveAs adds.
                    MessageBox.Show("Export completed, file saved as:-" + Environment.NewLine + lExportedPath, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Picks the icon for a visibility toggle: the half icon only when a range is selected and
        /// the flag is in the given mixed list, the normal icon otherwise, with PP2013 choosing
        /// between the two sets.
        /// </summary>
        private Icon getHalfImage(ref string aFlagList, string aFlag, Icon normalIcon, Icon halfIcon, Icon normalIcon2013, Icon halfIcon2013)
        {
            if(rangeSelected())
            {
                if(isFlagInString(ref aFlagList, aFlag))
                {
                    if (PP2013) {
                        return halfIcon2013;
                    } else {
                        return halfIcon;
                    }
                }
                else
                {
                    if (PP2013) {
                        return normalIcon2013;
                    } else {
                        return normalIcon;
                    }
                }
            }
            else
            {
                if (PP2013) {
                    return normalIcon2013;
                } else {
                    return normalIcon;
                }
            }
        }

        /// <summary>
        /// Same choice as the other overload, driven by a ready-made mixed boolean; used for the
        /// target and group link icons.
        /// </summary>
        private Icon getHalfImage(bool mixed, Icon normalIcon, Icon halfIcon, Icon normalIcon2013, Icon halfIcon2013)
        {
            if(rangeSelected())
            {
                if(mixed)
                {
                    if (PP2013) {
                        return halfIcon2013;
                    } else {
                        return halfIcon;
                    }
                }
                else
                {
                    if (PP2013) {
                        return normalIcon2013;
                    } else {
                        return normalIcon;
                    }
                }
            }
            else
            {
                if (PP2013) {
                    return normalIcon2013;
                } else {
                    return normalIcon;
                }
            }
        }
        #endregion Presentation Export Routines and Helpers

        #region Image Functions
        /// <summary>
        /// Maps an image name to an icon from the 2013 or the older set. A name missing from this
        /// table falls through to getMixedImage, which returns null for names it does not know
        /// either.
        /// </summary>
        public stdole.IPictureDisp getImage(string imageName)
        {
            Icon icon = null;

            if (PP2013) {
                if (imageName == "About") icon = Properties.Resources.About2013;
                if (imageName == "Clear") icon = Properties.Resources.Clear2013;
                if (imageName == "ClearGroup") icon = Properties.Resources.ClearGroup2013;
                if (imageName == "ClearLinkToGroup") icon = Properties.Resources.ClearLinkToGroup2013;
                if (imageName == "ClearLinkToTarget") icon = Properties.Resources.ClearLinkToTarget2013;
                if (imageName == "ClearPresentationGroups") icon = Properties.Resources.ClearPresentationGroups2013;
                if (imageName == "ClearPresentationTags") icon = Properties.Resources.ClearPresentationTags2013;
                if (imageName == "ClearPresentationTargets") icon = Properties.Resources.ClearPresentationTargets2013;
                if (imageName == "ClearSlideTags") icon = Properties.Resources.ClearSlideTags2013;
                if (imageName == "ClearTarget") icon = Properties.Resources.ClearTarget2013;
                if (imageName == "Export") icon = Properties.Resources.Export2013;
                if (imageName == "Group") icon = Properties.Resources.Group2013;
                if (imageName == "GroupList") icon = Properties.Resources.GroupList2013;
                if (imageName == "Help") icon = Properties.Resources.Help2013;
                if (imageName == "InspectSlides") icon = Properties.Resources.InspectSlides2013;
                if (imageName == "ReadyForPrint") icon = Properties.Resources.ReadyForPrint2013;
                if (imageName == "ReadyForScreen") icon = Properties.Resources.ReadyForScreen2013;
                if (imageName == "Target") icon = Properties.Resources.Target2013;
                if (imageName == "TargetList") icon = Properties.Resources.TargetList2013;
            } else {
                if (imageName == "About") icon = Properties.Resources.About;
                if (imageName == "Clear") icon = Properties.Resources.Clear;
                if (imageName == "ClearGroup") icon = Properties.Resources.ClearGroup;
                if (imageName == "ClearLinkToGroup") icon = Properties.Resources.ClearLinkToGroup;
                if (imageName == "ClearLinkToTarget") icon = Properties.Resources.ClearLinkToTarget;
                if (imageName == "ClearPresentationGroups") icon = Properties.Resources.ClearPresentationGroups;
                if (imageName == "ClearPresentationTags") icon = Properties.Resources.ClearPresentationTags;
                if (imageName == "ClearPresentationTargets") icon = Properties.Resources.ClearPresentationTargets;
                if (imageName == "ClearSlideTags") icon = Properties.Resources.ClearSlideTags;
                if (imageName == "ClearTarget") icon = Properties.Resources.ClearTarget;
                if (imageName == "Export") icon = Properties.Resources.Export;
                if (imageName == "Group") icon = Properties.Resources.Group;
                if (imageName == "GroupList") icon = Properties.Resources.GroupList;
                if (imageName == "Help") icon = Properties.Resources.Help;
                if (imageName == "InspectSlides") icon = Properties.Resources.InspectSlides;
                if (imageName == "ReadyForPrint") icon = Properties.Resources.ReadyForPrint;
                if (imageName == "ReadyForScreen") icon = Properties.Resources.ReadyForScreen;
                if (imageName == "Target") icon = Properties.Resources.Target;
                if (imageName == "TargetList") icon = Properties.Resources.TargetList;
            }

            // Office takes an IPictureDisp rather than an Icon, so the icon found is converted.
            if (icon != null)
            {
                return PictureConverter.IconToPictureDisp(icon);
            }
            else
            {
                return getMixedImage(imageName);
            }
        }

        /// <summary>
        /// Builds the icons whose look depends on the range state: the visibility toggles read
        /// fRangeMixedVisFlags and the link toggles read the target and group mixed booleans. The
        /// state must be current, which is why click handlers update it before invalidating.
        /// </summary>
        public stdole.IPictureDisp getMixedImage(string imageName)  // half the images should be handled in here...
        {
            Icon lImage = null;

            if(imageName == "HideFromEverything")
                lImage = getHalfImage(ref fRangeMixedVisFlags,
                    PCPConstants.TAGVALUE_HIDEONALL,
                    PresentationControlPanel.Properties.Resources.HideFromEverything,
                    PresentationControlPanel.Properties.Resources.HalfHideFromEverything,
                    PresentationControlPanel.Properties.Resources.HideFromEverything2013,
                    PresentationControlPanel.Properties.Resources.HalfHideFromEverything2013);
            
            if(imageName == "HideInExport")
                lImage = getHalfImage(ref fRangeMixedVisFlags,
                    PCPConstants.TAGVALUE_HIDEINEXPORT,
                    PresentationControlPanel.Properties.Resources.HideInExport,
                    PresentationControlPanel.Properties.Resources.HalfHideInExport,
                    PresentationControlPanel.Properties.Resources.HideInExport2013,
                    PresentationControlPanel.Properties.Resources.HalfHideInExport2013);
            
            if(imageName == "HideOnPrint")
                lImage = getHalfImage(ref fRangeMixedVisFlags,
                    PCPConstants.TAGVALUE_HIDEONPRINT,
                    PresentationControlPanel.Properties.Resources.HideOnPrint,
                    PresentationControlPanel.Properties.Resources.HalfHideOnPrint,
                    PresentationControlPanel.Properties.Resources.HideOnPrint2013,
                    PresentationControlPanel.Properties.Resources.HalfHideOnPrint2013);
            
            if(imageName == "HideOnShow")
                lImage = getHalfImage(ref fRangeMixedVisFlags,
                    PCPConstants.TAGVALUE_HIDEONSHOW,
                    PresentationControlPanel.Properties.Resources.HideOnShow,
                    PresentationControlPanel.Properties.Resources.HalfHideOnShow,
                    PresentationControlPanel.Properties.Resources.HideOnShow2013,
                    PresentationControlPanel.Properties.Resources.HalfHideOnShow2013);
            
            if(imageName == "RemoveNotes")
                lImage = getHalfImage(ref fRangeMixedVisFlags,
                    PCPConstants.TAGVALUE_REMOVENOTES,
                    PresentationControlPanel.Properties.Resources.RemoveNotes,
                    PresentationControlPanel.Properties.Resources.HalfRemoveNotes,
                    PresentationControlPanel.Properties.Resources.RemoveNotes2013,
                    PresentationControlPanel.Properties.Resources.HalfRemoveNotes2013);

            if(imageName == "ShowInExport")
                lImage = getHalfImage(ref fRangeMixedVisFlags,
                    PCPConstants.TAGVALUE_SHOWINEXPORT,
                    PresentationControlPanel.Properties.Resources.ShowInExport,
                    PresentationControlPanel.Properties.Resources.HalfShowInExport,
                    PresentationControlPanel.Properties.Resources.ShowInExport2013,
                    PresentationControlPanel.Properties.Resources.HalfShowInExport2013);

            if(imageName == "LinkToGroup")
                lImage = getHalfImage(fRangeGroupMixed,
                    PresentationControlPanel.Properties.Resources.LinkToGroup,
                    PresentationControlPanel.Properties.Resources.HalfLinkToGroup,
                    PresentationControlPanel.Properties.Resources.LinkToGroup2013,
                    PresentationControlPanel.Properties.Resources.HalfLinkToGroup2013);
            
            if(imageName == "LinkToTarget")
                lImage = getHalfImage(fRangeTargetMixed,
                    PresentationControlPanel.Properties.Resources.LinkToTarget,
                    PresentationControlPanel.Properties.Resources.HalfLinkToTarget,
                    PresentationControlPanel.Properties.Resources.LinkToTarget2013,
                    PresentationControlPanel.Properties.Resources.HalfLinkToTarget2013);

            // A null result tells Office there is no image for the name.
            if(lImage != null)
                return PictureConverter.IconToPictureDisp(lImage);
            else
                return null ;
        }
        #endregion Image Functions

        #region RIBBON CONTROL CODE STARTS HERE!!!
        #region core stuff

        #region About Dialog
        /// <summary>
        /// Modal dialog that receives the licence and this ribbon and is disposed once it closes.
        /// </summary>
        public void cmdAboutClick(Office.IRibbonControl control)
        {
            frmAbout lDlg = new frmAbout();
            lDlg.licence = licence;
            lDlg.ribbon = this;
            lDlg.ShowDialog();
            lDlg.Dispose();
        }
        #endregion About Dialog

        #region handling timer for cancelling close...
        /// <summary>
        /// Each tick: if presentations are open and one is active but none is current, that one is
        /// loaded; if none is open or none is active, the data is unloaded. A current presentation
        /// is never replaced here, and with nothing open each tick clears the lists and invalidates
        /// every control.
        /// </summary>
        public void handleCancelCloseCheckTimer(object sender, EventArgs e)
        {
            if(fPP.Presentations.Count > 0)
            {
                if(fPP.ActivePresentation != null)
                {
                    if(fCurrentPresentation == null)
                        loadPresentationData(fPP.ActivePresentation) ;
                }
                else
                    loadPresentationData(null) ;
            }
            else
                loadPresentationData(null);
        }
        #endregion handling timer for cancelling close...

        #endregion core stuff

        #region Slide Inspector
        /// <summary>
        /// Opens the slide inspector on the current presentation and the ribbon's own lists; the
        /// finally block refreshes every control however the dialog ends, so the ribbon reads the
        /// slide tags again.
        /// </summary>
        public void cmdInspectSlidesClick(Office.IRibbonControl control)
        {
            licence.verifyOnRequestCount();

            using (frmSlideInspector lDlg = new frmSlideInspector())
            {
                try
                {
                    lDlg.licence = licence;
                    lDlg.ribbon = this;
                    lDlg.currentPresentation = fCurrentPresentation;
                    lDlg.groups = fGroups;
                    lDlg.targets = fTargets;

                    lDlg.ShowDialog();
                }
                finally
                {
                    invalidateAllControls();
                }
            }
        }

        /// <summary>
        /// Enabled whenever a presentation is current, even with no slide selected.
        /// </summary>
        public bool getEnabledInspectSlides(Office.IRibbonControl control)
        {
            return presentationSelected();
        }
        #endregion Slide Inspector

        #region Hide On Print
        /// <summary>
        /// Office passes the new pressed state; it is written to every selected slide and then all
        /// controls are redrawn. The other visibility toggles below follow the same pattern with
        /// their own flag.
        /// </summary>
        public void cmdToggleHideOnPrintClick(Office.IRibbonControl control, bool isPressed)
        {
            applyFlagToTagInSlideRange(fCurrentSlideRange, PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_HIDEONPRINT, isPressed);

            invalidateAllControls();
        }

        /// <summary>
        /// A single slide is read from its tag directly; a range reports pressed only when the flag
        /// is in the shared string, so a mixed range shows unpressed with the half icon.
        /// </summary>
        public bool getPressedHideOnPrint(Office.IRibbonControl control)
        {
            if(singleSlideSelected())
                return PCPUtilities.isFlagInTag(fCurrentSlideRange[1], PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_HIDEONPRINT);
            else
                if(rangeSelected())
                    return isFlagInString(ref fRangeVisFlags, PCPConstants.TAGVALUE_HIDEONPRINT);
                else
                    return false;
        }

        /// <summary>
        /// Any selection that contains slides enables this toggle.
        /// </summary>
        public bool getEnabledHideOnPrint(Office.IRibbonControl control)
        {
            return slideRangeSelected();
        }

        /// <summary>
        /// Goes through getMixedImage so that a mixed range shows the half icon.
        /// </summary>
        public stdole.IPictureDisp getImageHideOnPrint(Office.IRibbonControl control)
        {
            return getMixedImage("HideOnPrint") ;
        }
        #endregion Hide On Print

        #region Hide On Show
        /// <summary>
        /// Same as the print toggle, for the hide-on-show flag that prepare-for-show and export
        /// read.
        /// </summary>
        public void cmdToggleHideOnShowClick(Office.IRibbonControl control, bool isPressed)
        {
            applyFlagToTagInSlideRange(fCurrentSlideRange, PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_HIDEONSHOW, isPressed);

            invalidateAllControls();
        }

        public bool getPressedHideOnShow(Office.IRibbonControl control)
        {
            if(singleSlideSelected())
                return PCPUtilities.isFlagInTag(fCurrentSlideRange[1], PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_HIDEONSHOW);
            else
                if(rangeSelected())
                    return isFlagInString(ref fRangeVisFlags, PCPConstants.TAGVALUE_HIDEONSHOW);
                else
                    return false;
        }

        public bool getEnabledHideOnShow(Office.IRibbonControl control)
        {
            return slideRangeSelected();
        }

        public stdole.IPictureDisp getImageHideOnShow(Office.IRibbonControl control)
        {
            return getMixedImage("HideOnShow") ;
        }
        #endregion Hide On Show

        #region Hide From Everything
        /// <summary>
        /// Sets the hide-from-everything flag: prepareSlides hides such slides for both print and
        /// show, and export deletes them.
        /// </summary>
        public void cmdToggleHideFromEverythingClick(Office.IRibbonControl control, bool isPressed)
        {
            applyFlagToTagInSlideRange(fCurrentSlideRange, PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_HIDEONALL, isPressed);

            invalidateAllControls();
        }

        public bool getPressedHideFromEverything(Office.IRibbonControl control)
        {
            if(singleSlideSelected())
                return PCPUtilities.isFlagInTag(fCurrentSlideRange[1], PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_HIDEONALL);
            else
                if(rangeSelected())
                    return isFlagInString(ref fRangeVisFlags, PCPConstants.TAGVALUE_HIDEONALL);
                else
                    return false;
        }

        public bool getEnabledHideFromEverything(Office.IRibbonControl control)
        {
            return slideRangeSelected();
        }

        public stdole.IPictureDisp getImageHideFromEverything(Office.IRibbonControl control)
        {
            return getMixedImage("HideFromEverything") ;
        }
        #endregion Hide From Everything

        #region Include In Export
        /// <summary>
        /// Writes the show-in-export flag; prepareSlides hides such slides for print and show, and
        /// export keeps them unless another test deletes them.
        /// </summary>
        public void cmdToggleShowInExportClick(Office.IRibbonControl control, bool isPressed)
        {
            applyFlagToTagInSlideRange(fCurrentSlideRange, PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_SHOWINEXPORT, isPressed);

            invalidateAllControls();
        }

        public bool getPressedShowInExport(Office.IRibbonControl control)
        {
            if(singleSlideSelected())
                return PCPUtilities.isFlagInTag(fCurrentSlideRange[1], PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_SHOWINEXPORT);
            else
                if(rangeSelected())
                    return isFlagInString(ref fRangeVisFlags, PCPConstants.TAGVALUE_SHOWINEXPORT);
                else
                    return false;
        }

        public bool getEnabledShowInExport(Office.IRibbonControl control)
        {
            return slideRangeSelected();
        }

        public stdole.IPictureDisp getImageShowInExport(Office.IRibbonControl control)
        {
            return getMixedImage("ShowInExport") ;
        }
        #endregion Include In Export

        #region Exclude From Export
        /// <summary>
        /// Export deletes slides carrying this flag; prepareSlides does not test it.
        /// </summary>
        public void cmdToggleHideInExportClick(Office.IRibbonControl control, bool isPressed)
        {
            applyFlagToTagInSlideRange(fCurrentSlideRange, PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_HIDEINEXPORT, isPressed);

            invalidateAllControls();
        }

        public bool getPressedHideInExport(Office.IRibbonControl control)
        {
            if(singleSlideSelected())
                return PCPUtilities.isFlagInTag(fCurrentSlideRange[1], PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_HIDEINEXPORT);
            else
                if(rangeSelected())
                    return isFlagInString(ref fRangeVisFlags, PCPConstants.TAGVALUE_HIDEINEXPORT);
                else
                    return false;
        }

        public bool getEnabledHideInExport(Office.IRibbonControl control)
        {
            return slideRangeSelected();
        }

        public stdole.IPictureDisp getImageHideInExport(Office.IRibbonControl control)
        {
            return getMixedImage("HideInExport") ;
        }
        #endregion Exclude From Export

        #region Remove Notes In Export
        /// <summary>
        /// Export clears the notes text of slides carrying this flag; prepareSlides does not test
        /// it.
        /// </summary>
        public void cmdToggleRemoveNotesClick(Office.IRibbonControl control, bool isPressed)
        {
            applyFlagToTagInSlideRange(fCurrentSlideRange, PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_REMOVENOTES, isPressed);

            invalidateAllControls();
        }

        public bool getPressedRemoveNotes(Office.IRibbonControl control)
        {
            if(singleSlideSelected())
                return PCPUtilities.isFlagInTag(fCurrentSlideRange[1], PCPConstants.SLIDE_TAG_VISIBILITY, PCPConstants.TAGVALUE_REMOVENOTES);
            else
                if(rangeSelected())
                    return isFlagInString(ref fRangeVisFlags, PCPConstants.TAGVALUE_REMOVENOTES);
                else
                    return false;
        }

        public bool getEnabledRemoveNotes(Office.IRibbonControl control)
        {
            return slideRangeSelected();
        }

        public stdole.IPictureDisp getImageRemoveNotes(Office.IRibbonControl control)
        {
            return getMixedImage("RemoveNotes") ;
        }
        #endregion Remove Notes In Export

        #region Target Selector
        /// <summary>
        /// selectedIndex runs from 0 ("(none)") to fTargets.Count because the combo has Count + 1
        /// items. A valid index updates the selection and rescans the range so the target toggle's
        /// pressed and half states match the new target.
        /// </summary>
        public void cboTargetChange(Office.IRibbonControl control, string selectedID, int selectedIndex)
        {
            if((selectedIndex >= 0) && (selectedIndex <= fTargets.Count))
            {
                fSelectedTargetIndex = selectedIndex;

                ScanForSameTargetsEtc();
            }
            else
                MessageBox.Show("Internal error in cboTargetChange - SelectedIndex out of range!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            // Only the target toggle depends on the target choice, so only it is refreshed.
            fRibbon.InvalidateControl("cmdToggleTarget");
        }

        public bool getEnabledTarget(Office.IRibbonControl control)
        {
            return slideRangeSelected();
        }

        public int getItemCountTarget(Office.IRibbonControl control)
        {
            // One extra item for the leading "(none)" entry.
            return fTargets.Count + 1;
        }

        public string getItemIDTarget(Office.IRibbonControl control, int index)
        {
            // Item IDs are the indices as text; cboTargetChange works from the index, not the ID.
            return index.ToString();
        }

        public string getItemLabelTarget(Office.IRibbonControl control, int index)
        {
            // Index 0 is "(none)" and index n is fTargets[n - 1]; an index past the end shows an
            // error and the label "(unknown)".
            if(index == 0)
                return "(none)";
            else
            {
                if((index >= 1) && (index <= fTargets.Count))
                    return fTargets[index - 1].ToString();
                else
                {
                    MessageBox.Show("Internal error in getItemLabelTarget - Index out of range!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return "(unknown)";
                }
            }
        }

        /// <summary>
        /// Office asks for this whenever the combo is built or invalidated; it always answers
        /// "(none)" and resets the stored index so it matches what the combo shows.
        /// </summary>
        public int getSelectedItemIndexTarget(Office.IRibbonControl control)
        {
            fSelectedTargetIndex = 0;

            return 0;
        }
        #endregion Target Selector

        #region Group Selector
        /// <summary>
        /// Same range check as for targets. All controls are refreshed because the group toggle and
        /// Clear Group are enabled only while a group other than "(none)" is selected.
        /// </summary>
        public void cboGroupChange(Office.IRibbonControl control, string selectedID, int selectedIndex)
        {
            if((selectedIndex >= 0) && (selectedIndex <= fGroups.Count))
            {
                fSelectedGroupIndex = selectedIndex;

                ScanForSameTargetsEtc();
            }
            else
                MessageBox.Show("Internal error in cboGroupChange - SelectedIndex out of range!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            invalidateAllControls();
        }

        public bool getEnabledGroup(Office.IRibbonControl control)
        {
            return slideRangeSelected();
        }

        public int getItemCountGroup(Office.IRibbonControl control)
        {
            // Count plus one for "(none)".
            return fGroups.Count + 1;
        }

        public string getItemIDGroup(Office.IRibbonControl control, int index)
        {
            return index.ToString();
        }

        public string getItemLabelGroup(Office.IRibbonControl control, int index)
        {
            if(index == 0)
                return "(none)";
            else
            {
                if((index >= 1) && (index <= fGroups.Count))
                    return fGroups[index - 1].ToString();
                else
                {
                    MessageBox.Show("Internal error in getItemLabelGroup - Index out of range!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return "(unknown)";
                }
            }
        }

        public int getSelectedItemIndexGroup(Office.IRibbonControl control)
        {
            // As with the target combo, invalidation always resets the group to "(none)", which
            // also disables the group toggle.
            fSelectedGroupIndex = 0;

            return 0;
        }
        #endregion Group Selector

        #region Target Toggle
        /// <summary>
        /// Writes or removes the selected target on each selected slide; with "(none)" selected
        /// that is the no-target value. For a range the outcome is now uniform, so the cached
        /// booleans are set directly instead of rescanning.
        /// </summary>
        public void cmdToggleTargetClick(Office.IRibbonControl control, bool isPressed)
        {
            applyFlagToTagInSlideRange(fCurrentSlideRange, PCPConstants.SLIDE_TAG_TARGETS, getSelectedTarget(), isPressed);

            if (rangeSelected()) {
                fRangeTargetMixed = false;
                fRangeTargetEnabled = isPressed;
            }

            invalidateAllControls();
        }

        public bool getPressedToggleTarget(Office.IRibbonControl control)
        {
            if (singleSlideSelected()) {
                return PCPUtilities.isFlagInTag(fCurrentSlideRange[1], PCPConstants.SLIDE_TAG_TARGETS, getSelectedTarget());
            } else
                if (rangeSelected()) {
                    // A mixed range shows unpressed; the half icon comes from
                    // getImageToggleTarget.
                    return (fRangeTargetMixed) ? false : fRangeTargetEnabled ;
                } else
                    return false;
        }

        public bool getEnabledToggleTarget(Office.IRibbonControl control)
        {
            return slideRangeSelected();
        }

        public stdole.IPictureDisp getImageToggleTarget(Office.IRibbonControl control)
        {
            // LinkToTarget is not in getImage's table, so it resolves through getMixedImage using
            // fRangeTargetMixed.
            return getImage("LinkToTarget") ;
        }
        #endregion Target Toggle

        #region Group Toggle
        public void cmdToggleGroupClick(Office.IRibbonControl control, bool isPressed)
        {
            string lGroup = getSelectedGroup();

            // An empty name means "(none)" is selected; the click then changes nothing and nothing
            // is invalidated.
            if (lGroup != "")
            {
                applyFlagToTagInSlideRange(fCurrentSlideRange, PCPConstants.SLIDE_TAG_GROUPS, lGroup, isPressed);

                if (rangeSelected())
                {
                    fRangeGroupMixed = false;
                    fRangeGroupEnabled = isPressed;
                }

                invalidateAllControls();
            }
        }

        public bool getPressedToggleGroup(Office.IRibbonControl control)
        {
            if (singleSlideSelected())
            {
                // With "(none)" selected a single slide always shows unpressed, since an empty
                // group name cannot be tested as a flag.
                return (fSelectedGroupIndex == 0) ? false : PCPUtilities.isFlagInTag(fCurrentSlideRange[1], PCPConstants.SLIDE_TAG_GROUPS, getSelectedGroup()) ;
            } else
                if (rangeSelected())
                {
                    return (fRangeGroupMixed) ? false : fRangeGroupEnabled;
                } else
                    return false;
        }

        public bool getEnabledToggleGroup(Office.IRibbonControl control)
        {
            // Needs both a selection and a real group.
            return slideRangeSelected() && (fSelectedGroupIndex > 0);
        }

        public stdole.IPictureDisp getImageToggleGroup(Office.IRibbonControl control)
        {
            return getImage("LinkToGroup") ;
        }
        #endregion Group Toggle

        #region Target List
        public void cmdTargetListClick(Office.IRibbonControl control)
        {
            // The list editor gets fTargets itself, so this copy is the only record of the list as
            // it was before editing.
            ArrayList lOldTargets = new ArrayList(fTargets);    // for comparing after to determine what to remove (if the user removes any).

            frmListEditor lDlg = new frmListEditor();
            lDlg.licence = licence;
            lDlg.formCaption = "Target List";
            if (PP2013) {
                lDlg.Icon = Properties.Resources.TargetList2013;
            } else {
                lDlg.Icon = Properties.Resources.TargetList;
            }
            lDlg.aList = fTargets;

            lDlg.ShowDialog();

            if (lDlg.saved)
            {
                // The pre-edit copy goes to the save call and is then used to clear links from the
                // slides and to drop entries from fRequiredTargets before the last-targets tag is
                // saved again.
                PCPUtilities.savePresentationList(fCurrentPresentation, PCPConstants.PRESENTATION_TAG_TARGETLIST, fTargets, lOldTargets);

                // remove old targets from the slides, need chop-checking, this is determined by the invalidity of the existing targets, which has been cached!

                removeOldItemsFromSlides(lOldTargets, PCPConstants.SLIDE_TAG_TARGETS, true);

                // also remove anything from the required targets if applicable...

                removeOldItemsFromPresentation(lOldTargets, PCPConstants.PRESENTATION_TAG_LASTTARGETS);
                // Entries of fRequiredTargets listed in lOldTargets are removed before the list is
                // written back.
                removeOldItemsFromList(lOldTargets, fRequiredTargets);
                PCPUtilities.savePresentationList(fCurrentPresentation, PCPConstants.PRESENTATION_TAG_LASTTARGETS, fRequiredTargets, null);

                // The combo is invalidated so its items are rebuilt from the edited list, which
                // also resets the selection to "(none)".
                fRibbon.InvalidateControl("cboTarget");
                fRibbon.InvalidateControl("cmdToggleTarget");
            }
            else
                invalidateAllControls();

            // Disposed explicitly after its saved flag has been read.
            lDlg.Dispose();
        }

        public bool getEnabledTargetList(Office.IRibbonControl control)
        {
            return presentationSelected();
        }
        #endregion Target List

        #region Group List
        /// <summary>
        /// Same flow as the target list editor, applied to groups and the last-groups tag.
        /// </summary>
        public void cmdGroupListClick(Office.IRibbonControl control)
        {
            ArrayList lOldGroups = new ArrayList(fGroups);    // for comparing after to determine what to remove (if the user removes any).

            frmListEditor lDlg = new frmListEditor();
            lDlg.licence = licence;
            lDlg.formCaption = "Group List";
            if (PP2013) {
                lDlg.Icon = Properties.Resources.GroupList2013;
            } else {
                lDlg.Icon = Properties.Resources.GroupList;
            }
            lDlg.aList = fGroups;

            lDlg.ShowDialog();

            if (lDlg.saved)
            {
                PCPUtilities.savePresentationList(fCurrentPresentation, PCPConstants.PRESENTATION_TAG_GROUPLIST, fGroups, lOldGroups);

                // As for targets, the removed groups are cleared from every slide.
                removeOldItemsFromSlides(lOldGroups, PCPConstants.SLIDE_TAG_GROUPS, true);
                removeOldItemsFromPresentation(lOldGroups, PCPConstants.PRESENTATION_TAG_LASTGROUPS);
                removeOldItemsFromList(lOldGroups, fRequiredGroups);
                PCPUtilities.savePresentationList(fCurrentPresentation, PCPConstants.PRESENTATION_TAG_LASTGROUPS, fRequiredGroups, null);

                fRibbon.InvalidateControl("cboGroup");
                fRibbon.InvalidateControl("cmdToggleGroup");
            }
            else
                invalidateAllControls();

            lDlg.Dispose();
        }

        public bool getEnabledGroupList(Office.IRibbonControl control)
        {
            return presentationSelected();
        }
        #endregion Group List

        #region Prepare For Print
        public void cmdPrepareForPrintClick(Office.IRibbonControl control)
        {
            // Runs only when a presentation is current and the targeting dialog was confirmed; the
            // hide-on-print flag then decides what gets hidden.
            if((fCurrentPresentation != null) && (setupTargetting(PCPTargetting.FOR_PRINT)))
                prepareSlides(PCPConstants.TAGVALUE_HIDEONPRINT);
        }

        public bool getEnabledPrepareForPrint(Office.IRibbonControl control)
        {
            return presentationSelected();
        }
        #endregion Prepare For Print

        #region Prepare For Show
        public void cmdPrepareForShowClick(Office.IRibbonControl control)
        {
            // As for print, with the hide-on-show flag.
            if((fCurrentPresentation != null) && (setupTargetting(PCPTargetting.FOR_SCREEN)))
                prepareSlides(PCPConstants.TAGVALUE_HIDEONSHOW);
        }

        public bool getEnabledPrepareForShow(Office.IRibbonControl control)
        {
            return presentationSelected();
        }
        #endregion Prepare For Show

        #region Export Presentation
        public void cmdExportClick(Office.IRibbonControl control)
        {
            licence.verifyOnRequestCount();

            // The targeting dialog comes first; a confirmed choice leads to exportPresentation,
            // which asks once more before saving and stripping the presentation.
            if(setupTargetting(PCPTargetting.FOR_EXPORT))
            {
                exportPresentation();
            }
        }

        public bool getEnabledExport(Office.IRibbonControl control)
        {
            if (fCurrentPresentation != null)
            {
                // Reading FullName can throw while a presentation is closing. A failure, an empty
                // name or an empty path (never saved) disables Export, which needs a saved file to
                // derive the output path.
                try {
                    if (fCurrentPresentation.FullName != null)
                    {
                        return fCurrentPresentation.FullName != "" && fCurrentPresentation.Path != "";
                    }
                    return false;
                } catch (Exception) {
                    return false ;
                }
            }
            else
                return false ;
        }
        #endregion Presentation Export

        #region Clear Commands
        public void cmdClearLinkToTargetClick(Office.IRibbonControl control)
        {
            // Deletes the whole targets tag on the selected slides, asking only when more than one
            // slide is selected. The controls are refreshed even when the user answers no.
            if((fCurrentSlideRange != null) && (fCurrentSlideRange.Count > 0))
            {
                bool lProceed = true ;

                if(fCurrentSlideRange.Count > 1)
                    lProceed = MessageBox.Show("Really clear the target links on the currently selected slides?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

                if(lProceed)
                {
                    foreach(PowerPoint.Slide lSlide in fCurrentSlideRange)
                        lSlide.Tags.Delete(PCPConstants.SLIDE_TAG_TARGETS);
                }

                invalidateAllControls();
            }
        }

        public bool getEnabledClearLinkToTarget(Office.IRibbonControl control)
        {
            // Enabled for any range, or for one slide that has targets.
            return shouldClearLinkBeEnabled(PCPConstants.SLIDE_TAG_TARGETS);
        }

        /// <summary>
        /// Group counterpart of cmdClearLinkToTargetClick, deleting the groups tag instead.
        /// </summary>
        public void cmdClearLinkToGroupClick(Office.IRibbonControl control)
        {
            if((fCurrentSlideRange != null) && (fCurrentSlideRange.Count > 0))
            {
                bool lProceed = true ;

                if(fCurrentSlideRange.Count > 1)
                    lProceed = MessageBox.Show("Really clear the group links on the currently selected slides?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

                if(lProceed)
                {
                    foreach(PowerPoint.Slide lSlide in fCurrentSlideRange)
                        lSlide.Tags.Delete(PCPConstants.SLIDE_TAG_GROUPS);
                }

                invalidateAllControls();
            }
        }

        public bool getEnabledClearLinkToGroup(Office.IRibbonControl control)
        {
            return shouldClearLinkBeEnabled(PCPConstants.SLIDE_TAG_GROUPS);
        }

        public void cmdClearSlideTagsClick(Office.IRibbonControl control)
        {
            // Deletes the targets, visibility and groups tags from the selection and resets the
            // range caches; confirmation is asked only for several slides.
            if((fCurrentSlideRange != null) && (fCurrentSlideRange.Count > 0))
            {
                bool lProceed = true;

                if(fCurrentSlideRange.Count > 1)
                    lProceed = MessageBox.Show("Really clear all the visibility tags on the currently selected slide?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

                if(lProceed)
                {
                    clearAllTagsOnSlideRange(fCurrentSlideRange);
                    invalidateAllControls();
                }
            }
        }

        public bool getEnabledClearSlideTags(Office.IRibbonControl control)
        {
            // Enabled when any of the three tags would give a clear button something to do; a
            // range always enables it.
            return (shouldClearLinkBeEnabled(PCPConstants.SLIDE_TAG_TARGETS) || shouldClearLinkBeEnabled(PCPConstants.SLIDE_TAG_VISIBILITY) || shouldClearLinkBeEnabled(PCPConstants.SLIDE_TAG_GROUPS));
        }

        public void cmdClearTargetClick(Office.IRibbonControl control)
        {
            // The prompt shows "(none)" for index 0 while the clear uses the tag value, so with
            // "(none)" selected it removes the no-target value from every slide of the
            // presentation.
            if(MessageBox.Show("Are you sure you want to remove all links to target '" + getSelectedTarget(true) + "'?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                clearAllLinksFor(PCPConstants.SLIDE_TAG_TARGETS, getSelectedTarget());
                invalidateAllControls();
            }
        }

        public bool getEnabledClearTarget(Office.IRibbonControl control)
        {
            return presentationSelected();
        }

        public void cmdClearGroupClick(Office.IRibbonControl control)
        {
            // Whole-presentation clear of the selected group; getEnabledClearGroup keeps it
            // disabled while "(none)" is selected, where the name would be empty.
            if(MessageBox.Show("Are you sure you want to remove all links to group '" + getSelectedGroup(true) + "'?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                clearAllLinksFor(PCPConstants.SLIDE_TAG_GROUPS, getSelectedGroup());
                invalidateAllControls();
            }
        }

        public bool getEnabledClearGroup(Office.IRibbonControl control)
        {
            return presentationSelected() && (fSelectedGroupIndex > 0);
        }

        public void cmdClearPresentationTagsClick(Office.IRibbonControl control)
        {
            // Deletes the visibility tag from every slide in the presentation, not just the
            // selection.
            if(MessageBox.Show("Are you sure you want to clear all visibility tags throughout the presentation?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                clearTagInPresentation(PCPConstants.SLIDE_TAG_VISIBILITY);
                invalidateAllControls();
            }
        }

        public bool getEnabledClearPresentationTags(Office.IRibbonControl control)
        {
            return presentationSelected();
        }

        public void cmdClearPresentationTargetsClick(Office.IRibbonControl control)
        {
            // Deletes the targets tag from every slide; the target list itself is kept.
            if(MessageBox.Show("Are you sure you want to clear all target links throughout the presentation?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                clearTagInPresentation(PCPConstants.SLIDE_TAG_TARGETS);
                invalidateAllControls();
            }
        }

        public bool getEnabledClearPresentationTargets(Office.IRibbonControl control)
        {
            return presentationSelected();
        }

        public void cmdClearPresentationGroupsClick(Office.IRibbonControl control)
        {
            // Deletes the groups tag from every slide; the group list itself is kept.
            if(MessageBox.Show("Are you sure you want to clear all group links throughout the presentation?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                clearTagInPresentation(PCPConstants.SLIDE_TAG_GROUPS);
                invalidateAllControls();
            }
        }

        public bool getEnabledClearPresentationGroups(Office.IRibbonControl control)
        {
            return presentationSelected();
        }
        #endregion Clear Commands

        #region Help Command
        /// <summary>
        /// Opens the PDF user manual from a folder read from the current user's registry key, with
        /// a message box for each way this can fail: missing value, missing folder, missing file or
        /// an exception along the way.
        /// </summary>
        public void cmdHelpClick(Office.IRibbonControl control)
        {
            Win32.RegistryKey lKey, lSubKey;
            string lLocation = "";

            try
            {
                lKey = Win32.Registry.CurrentUser;

                try
                {
                    lSubKey = lKey.OpenSubKey(PCPConstants.REGISTRY_PATH);

                    if(lSubKey != null)
                    {
                        try
                        {
                            // A missing value yields the "" default, which leads to the "not
                            // available" message.
                            lLocation = (string)lSubKey.GetValue("User Manual Location", "");
                        }
                        finally
                        {
                            lSubKey.Close();
                        }
                    }
                }
                finally
                {
                    lKey.Close();
                }

                if(lLocation != "")
                {
                    if(System.IO.Directory.Exists(lLocation))
                    {
                        // The file name is fixed; only the folder comes from the registry.
                        lLocation = System.IO.Path.Combine(lLocation, "PCP User Manual.pdf");

                        if(System.IO.File.Exists(lLocation))
                            Process.Start(lLocation);
                        else
                            MessageBox.Show("The user manual file does not exist, you may be able to fix this by re-installing Presentation Control Panel!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        MessageBox.Show("The user manual location specified in the registry does not exist, you may be able to fix this by re-installing Presentation Control Panel!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                    MessageBox.Show("The user manual path is not available in the registry, you may be able to fix this by re-installing Presentation Control Panel!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch(Exception e)
            {
                // Any exception from the registry, the file checks or Process.Start ends up here,
                // although the message names the registry.
                MessageBox.Show("An error occurred reading the system registry (Exception - " + e.ToString() + ")", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion Help Command
        #endregion RIBBON CONTROL CODE ENDS HERE!!!
        #endregion IRibbonExtensibility Members

        /// <summary>
        /// Helper class for converting System.Drawing.Image to
        /// stdole.StdPicture.
        /// </summary>
        internal class PictureConverter : System.Windows.Forms.AxHost
        {
            /// <summary>
            /// Never instantiated; the class derives from AxHost only to reach its protected static
            /// picture conversion helpers, and AxHost's constructor needs a CLSID string, so an
            /// empty one is passed.
            /// </summary>
            private PictureConverter() : base(string.Empty)
            {
            }

            /// <summary>
            /// Wraps an Image as an OLE picture, the type that Office ribbon image callbacks
            /// return.
            /// </summary>
            public static stdole.IPictureDisp ImageToPictureDisp(Image image)
            {
                return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
            }

            public static stdole.IPictureDisp IconToPictureDisp(Icon icon)
            {
                // Icons go through ToBitmap first because the conversion helper takes an Image.
                return ImageToPictureDisp(icon.ToBitmap());
            }

            /// <summary>
            /// Reverse conversion, from an OLE picture back to an Image.
            /// </summary>
            public static Image PictureDispToImage(stdole.IPictureDisp picture)
            {
                return GetPictureFromIPicture(picture);
            }
        }
    }
}

/*
 * Shows one PowerPoint slide as a row: its index, a thumbnail, six checkboxes and two checked
 * lists, each bound to a flag in one of the slide's tags. The caller sets aSlide, then calls
 * initialise with the known target and group names to read the flags into the controls.
 * saveToSlide later writes every control's state back to the same tag and flag pairs. Moving the
 * mouse gives focus to the control under the pointer, and leaving a checked list clears its
 * selection highlight.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace PresentationControlPanel
{
    public partial class ctrlSlideInfo : UserControl
    {
        /// <summary>
        /// Slide whose tags are read and written; it has to be set before initialise or
        /// saveToSlide, since both dereference it.
        /// </summary>
        public Microsoft.Office.Interop.PowerPoint.Slide aSlide;

        public ctrlSlideInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each target or group name becomes a list item, checked when that name is a flag in the
        /// slide's targets or groups tag. Calling it again rebuilds both lists, because they are
        /// cleared first.
        /// </summary>
        public void initialise(ArrayList targets, ArrayList groups)
        {
            string tempFile;
            int loop;
            int itemIndex;

            lblSlide.Text = aSlide.SlideIndex.ToString();
            // The thumbnail goes through a temporary file that is deleted at the end of this
            // method.
            tempFile = PresentationControlPanel.Utilities.PCPUtilities.makeTempFile();
            // Renders the slide as a 100 by 75 pixel PNG; the preview box is 105 by 79 and
            // stretches the image to fit.
            aSlide.Export(tempFile, "PNG",100,75);
            imgPreview.Load(tempFile);
            // The six visibility options all share the visibility tag, each as a different flag
            // value.
            chkHideOnPrint.Checked    = PresentationControlPanel.Utilities.PCPUtilities.isFlagInTag(aSlide, PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_VISIBILITY, PresentationControlPanel.Constants.PCPConstants.TAGVALUE_HIDEONPRINT);
            chkHideOnShow.Checked     = PresentationControlPanel.Utilities.PCPUtilities.isFlagInTag(aSlide, PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_VISIBILITY, PresentationControlPanel.Constants.PCPConstants.TAGVALUE_HIDEONSHOW);
            chkHideFromAll.Checked    = PresentationControlPanel.Utilities.PCPUtilities.isFlagInTag(aSlide, PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_VISIBILITY, PresentationControlPanel.Constants.PCPConstants.TAGVALUE_HIDEONALL);
            chkShowInExport.Checked   = PresentationControlPanel.Utilities.PCPUtilities.isFlagInTag(aSlide, PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_VISIBILITY, PresentationControlPanel.Constants.PCPConstants.TAGVALUE_SHOWINEXPORT);
            chkHideInExport.Checked   = PresentationControlPanel.Utilities.PCPUtilities.isFlagInTag(aSlide, PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_VISIBILITY, PresentationControlPanel.Constants.PCPConstants.TAGVALUE_HIDEINEXPORT);
            chkRemoveNotes.Checked    = PresentationControlPanel.Utilities.PCPUtilities.isFlagInTag(aSlide, PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_VISIBILITY, PresentationControlPanel.Constants.PCPConstants.TAGVALUE_REMOVENOTES);
            chklstTargets.Items.Clear();
            if (targets.Count > 0)
            {
                for (loop = 0; loop < targets.Count; loop++)
                {
                    itemIndex = chklstTargets.Items.Add(targets[loop].ToString());
                    chklstTargets.SetItemChecked(itemIndex, PresentationControlPanel.Utilities.PCPUtilities.isFlagInTag(aSlide, PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_TARGETS, targets[loop].ToString()));
                }
            }
            chklstGroups.Items.Clear();
            if (groups.Count > 0)
            {
                for (loop = 0; loop < groups.Count; loop++)
                {
                    itemIndex = chklstGroups.Items.Add(groups[loop].ToString());
                    chklstGroups.SetItemChecked(itemIndex, PresentationControlPanel.Utilities.PCPUtilities.isFlagInTag(aSlide, PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_GROUPS, groups[loop].ToString()));
                }
            }
            // Pending window messages are processed before the temporary image file is deleted.
            Application.DoEvents();
            PresentationControlPanel.Utilities.PCPUtilities.deleteTempFile(tempFile);
        }

        /// <summary>
        /// A set option adds its flag and a cleared one removes it, so every option shown is
        /// written on each save and unchecking really clears the flag.
        /// </summary>
        private void saveBoolToSlide(Boolean flagged, string tagName, string tagValue)
        {
            if (flagged)
                PresentationControlPanel.Utilities.PCPUtilities.addFlagToTag(aSlide, tagName, tagValue);
            else
                PresentationControlPanel.Utilities.PCPUtilities.removeFlagFromTag(aSlide, tagName, tagValue);
        }

        private void saveCheckboxToSlide(CheckBox aCheck, string tagName, string tagValue)
        {
            this.saveBoolToSlide(aCheck.Checked, tagName, tagValue);
        }

        /// <summary>
        /// Uses the same tag and flag pairs as initialise. List items are written using their text,
        /// so a name that was not in the lists at initialise time keeps whatever flag it already
        /// had.
        /// </summary>
        public void saveToSlide()
        {
            int loop;

            this.saveCheckboxToSlide(chkHideOnPrint,   PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_VISIBILITY, PresentationControlPanel.Constants.PCPConstants.TAGVALUE_HIDEONPRINT);
            this.saveCheckboxToSlide(chkHideOnShow,    PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_VISIBILITY, PresentationControlPanel.Constants.PCPConstants.TAGVALUE_HIDEONSHOW);
            this.saveCheckboxToSlide(chkHideFromAll,   PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_VISIBILITY, PresentationControlPanel.Constants.PCPConstants.TAGVALUE_HIDEONALL);
            this.saveCheckboxToSlide(chkShowInExport,  PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_VISIBILITY, PresentationControlPanel.Constants.PCPConstants.TAGVALUE_SHOWINEXPORT);
            this.saveCheckboxToSlide(chkHideInExport,  PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_VISIBILITY, PresentationControlPanel.Constants.PCPConstants.TAGVALUE_HIDEINEXPORT);
            this.saveCheckboxToSlide(chkRemoveNotes,   PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_VISIBILITY, PresentationControlPanel.Constants.PCPConstants.TAGVALUE_REMOVENOTES);
            if (chklstTargets.Items.Count > 0)
            {
                for (loop=0;loop<chklstTargets.Items.Count;loop++)
                   saveBoolToSlide(chklstTargets.GetItemChecked(loop), PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_TARGETS, chklstTargets.Items[loop].ToString());
            }
            if (chklstGroups.Items.Count > 0)
            {
                for (loop=0;loop<chklstGroups.Items.Count;loop++)
                    saveBoolToSlide(chklstGroups.GetItemChecked(loop), PresentationControlPanel.Constants.PCPConstants.SLIDE_TAG_GROUPS, chklstGroups.Items[loop].ToString());
            }
        }

        /// <summary>
        /// Gives focus to whichever control the pointer moves over; a sender that is not a Control
        /// moves focus to the hide-on-print checkbox instead.
        /// </summary>
        private void mouseFocus(object sender, MouseEventArgs e)
        {
            if(sender is Control)
                (sender as Control).Focus();
            else
                this.chkHideOnPrint.Focus();
        }

        /// <summary>
        /// Setting SelectedIndex to -1 removes the selection highlight only; the items' checked
        /// states are separate and stay as they are.
        /// </summary>
        private void mouseLeave(object sender, EventArgs e )
        {
            if (sender is CheckedListBox)
                (sender as CheckedListBox).SelectedIndex = -1;
        }


    }
}

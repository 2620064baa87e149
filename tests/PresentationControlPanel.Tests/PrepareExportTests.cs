/*
 * Covers Prepare for Print, Prepare for Show and Export, each of which first shows the targetting
 * form to choose a target and groups. Slides are tagged, the command runs, and the result is read
 * back either as each slide's Hidden state or as the exported copy. The chosen target and groups
 * are stored in the deck's last-choice tags, which preselect the form the next time it opens.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using PresentationControlPanel.Constants;
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace PresentationControlPanel.Tests
{
    public class PrepareExportTests
    {
        private const string VISIBILITY = PCPConstants.SLIDE_TAG_VISIBILITY;
        private const string TARGETS = PCPConstants.SLIDE_TAG_TARGETS;
        private const string GROUPS = PCPConstants.SLIDE_TAG_GROUPS;

        private static bool[] hidden()
        {
            // Returns one entry per slide in order, true where the slide is hidden in the show.
            return AddIn.Application.ActivePresentation.Slides.Cast<PowerPoint.Slide>().Select(s => s.SlideShowTransition.Hidden == MsoTriState.msoTrue).ToArray();
        }

        internal static Dialogs.Answer target(string aTarget)
        {
            // Picks aTarget by its label in cboTargets and confirms, leaving the group checks as
            // the form opened with them.
            return Dialogs.form<frmTargetting>(f =>
            {
                ComboBox lTargets = (ComboBox)Dialogs.find(f, "cboTargets");
                lTargets.SelectedIndex = lTargets.Items.IndexOf(aTarget);
                Dialogs.press(f, "cmdOK");
            });
        }

        [Fact]
        public void prepareForPrintHidesWhatThePrintMustNotShow()
        {
            AddIn.run(() =>
            {
                PowerPoint.Presentation lDeck = AddIn.open(8, "PCPTARGETLIST=Sales|Marketing", "PCPGROUPLIST=G1|G2", "PCPLASTTARGETS=Marketing", "PCPLASTGROUPS=G1");
                AddIn.slide(1).Tags.Add(VISIBILITY, "HIDEONPRINT|");
                AddIn.slide(2).Tags.Add(VISIBILITY, "HIDEONSHOW|");
                AddIn.slide(3).Tags.Add(VISIBILITY, "HIDEONALL|");
                AddIn.slide(4).Tags.Add(VISIBILITY, "SHOWINEXPORT|");
                AddIn.slide(5).Tags.Add(TARGETS, "Sales|");
                AddIn.slide(6).Tags.Add(GROUPS, "G2|");
                AddIn.slide(7).Tags.Add(TARGETS, "Marketing|");
                AddIn.slide(7).Tags.Add(GROUPS, "G1|");
                AddIn.slide(8).SlideShowTransition.Hidden = MsoTriState.msoTrue;
                Dialogs.answer(Dialogs.form<frmTargetting>(f =>
                {
                    // '(none)' comes first, then the deck's targets. PCPLASTTARGETS and
                    // PCPLASTGROUPS preselect Marketing and G1.
                    Assert.Equal(new object[] { "(none)", "Sales", "Marketing" }, ((ComboBox)Dialogs.find(f, "cboTargets")).Items.Cast<object>());
                    Assert.Equal("Marketing", Dialogs.find(f, "cboTargets").Text);
                    CheckedListBox lGroups = (CheckedListBox)Dialogs.find(f, "lstGroups");
                    Assert.Equal(new object[] { "G1", "G2" }, lGroups.Items.Cast<object>());
                    Assert.Equal(new object[] { "G1" }, lGroups.CheckedItems.Cast<object>());
                    Dialogs.press(f, "cmdOK");
                }));
                AddIn.Ribbon.cmdPrepareForPrintClick(null);
                // Slide 1 (HIDEONPRINT) is hidden, slide 2 (HIDEONSHOW) is shown and slides 3
                // (HIDEONALL) and 4 (SHOWINEXPORT) are hidden. Slide 5 (Sales, not the chosen
                // target) and slide 6 (G2, not a chosen group) are hidden, slide 7 (matches
                // Marketing and G1) is shown, and slide 8, hidden by hand, is shown again.
                Assert.Equal(new[] { true, false, true, true, true, true, false, false }, hidden());
                Assert.Equal("Marketing", lDeck.Tags[PCPConstants.PRESENTATION_TAG_LASTTARGETS]);
                Assert.Equal("G1", lDeck.Tags[PCPConstants.PRESENTATION_TAG_LASTGROUPS]);
            });
        }

        [Fact]
        public void prepareForShowFollowsTheShowFlagAndCancelChangesNothing()
        {
            AddIn.run(() =>
            {
                PowerPoint.Presentation lDeck = AddIn.open(2, "PCPTARGETLIST=Sales");
                AddIn.slide(1).Tags.Add(VISIBILITY, "HIDEONPRINT|");
                AddIn.slide(2).Tags.Add(VISIBILITY, "HIDEONSHOW|");
                // Both answers are queued at once: the first click uses Cancel, and the second
                // picks '(none)'.
                Dialogs.answer(Dialogs.form<frmTargetting>(f => Dialogs.press(f, "cmdCancel")), target("(none)"));
                AddIn.Ribbon.cmdPrepareForShowClick(null);
                // Cancel leaves every slide as it was and stores no last target.
                Assert.Equal(new[] { false, false }, hidden());
                Assert.Equal("", lDeck.Tags[PCPConstants.PRESENTATION_TAG_LASTTARGETS]);

                AddIn.Ribbon.cmdPrepareForShowClick(null);
                // For the show only HIDEONSHOW hides a slide, so slide 1's print flag is ignored.
                // Choosing '(none)' is stored as TAGVALUE_NOTARGET.
                Assert.Equal(new[] { false, true }, hidden());
                Assert.Equal(PCPConstants.TAGVALUE_NOTARGET, lDeck.Tags[PCPConstants.PRESENTATION_TAG_LASTTARGETS]);
            });
        }

        [Fact]
        public void theTrialPreparesTheFirstTenSlidesOnly()
        {
            AddIn.run(() =>
            {
                AddIn.open(12);
                for (int s = 1; s <= 12; s++)
                    AddIn.slide(s).Tags.Add(VISIBILITY, "HIDEONPRINT|");
                // The trial message is answered after the form, and Messages[0] is that message.
                Dialogs.answer(target("(none)"), Dialogs.message("OK"));
                AddIn.Ribbon.cmdPrepareForPrintClick(null);
                Assert.Contains("trial version", Dialogs.Messages[0]);
                // All twelve slides carry the print flag, but only slides 1 to 10 end up hidden.
                Assert.Equal(Enumerable.Range(1, 12).Select(s => s <= 10).ToArray(), hidden());
            });
        }

        [Fact]
        public void exportIsEnabledOnceTheDeckHasAFile()
        {
            AddIn.run(() =>
            {
                PowerPoint.Presentation lDeck = AddIn.Application.Presentations.Add();
                // A new presentation has no file yet, so Export starts disabled and turns on after
                // SaveAs.
                Assert.False(AddIn.control("cmdExport").Enabled);
                lDeck.SaveAs(Path.Combine(AddIn.Folder, "Saved.xml"), PowerPoint.PpSaveAsFileType.ppSaveAsOpenXMLShowMacroEnabled, MsoTriState.msoFalse);
                Assert.True(AddIn.control("cmdExport").Enabled);
            });
        }

        [Fact]
        public void exportSavesATrimmedCopyBesideTheDeck()
        {
            AddIn.run(() =>
            {
                string lSource = AddIn.open(12, "PCPTARGETLIST=Sales", "PCPGROUPLIST=G1").FullName;
                AddIn.slide(1).Tags.Add(VISIBILITY, "HIDEINEXPORT|");
                AddIn.slide(2).Tags.Add(VISIBILITY, "HIDEONALL|");
                AddIn.slide(3).Tags.Add(TARGETS, "Sales|");
                AddIn.slide(4).Tags.Add(TARGETS, "NOTARGET|");
                AddIn.slide(5).Tags.Add(VISIBILITY, "HIDEONSHOW|HIDEONPRINT|");
                AddIn.slide(6).Tags.Add(VISIBILITY, "REMOVENOTES|");
                AddIn.slide(7).Tags.Add(GROUPS, "G1|");
                AddIn.slide(8).SlideShowTransition.Hidden = MsoTriState.msoTrue;
                // The answers go in order: target Sales, Yes to a question, then two OK messages.
                Dialogs.answer(target("Sales"), Dialogs.message("Yes"), Dialogs.message("OK"), Dialogs.message("OK"));
                AddIn.Ribbon.cmdExportClick(null);

                // The copy is saved as a .ppsm in the deck's folder, named after the deck plus
                // _ExportedForSales, and becomes the active presentation. The source still has all
                // 12 slides.
                string lExported = Path.Combine(AddIn.Folder, Path.GetFileNameWithoutExtension(lSource) + "_ExportedForSales.ppsm");
                Assert.Equal(lExported, AddIn.Application.ActivePresentation.FullName);
                Assert.Equal(12, AddIn.Application.Presentations.Open(lSource).Slides.Count);

                PowerPoint.Presentation lCopy = AddIn.Application.Presentations.Open(lExported);
                // Kept: slide 3 (Sales), and slides 5, 6, 8, 9 and 10. Gone: slide 1
                // (HIDEINEXPORT), slide 2 (HIDEONALL), slide 4 (NOTARGET when Sales was chosen),
                // slide 7 (group G1, not chosen), and slides 11 and 12.
                Assert.Equal(new[] { "Slide 3", "Slide 5", "Slide 6", "Slide 8", "Slide 9", "Slide 10" }, lCopy.Slides.Cast<PowerPoint.Slide>().Select(s => s.Title));
                // Here hidden() reads the opened copy. Slide 5's HIDEONSHOW makes it the only
                // hidden slide, and slide 8 is shown again.
                Assert.Equal(new[] { false, true, false, false, false, false }, hidden());
                // Slide 6 keeps its place but loses its notes because of REMOVENOTES.
                Assert.Equal(new[] { "Notes 3", "Notes 5", "", "Notes 8", "Notes 9", "Notes 10" }, lCopy.Slides.Cast<PowerPoint.Slide>().Select(s => s.NotesPage.Shapes[1].TextFrame.TextRange.Text));
                // No target or group tag remains on any slide or in the copy's lists.
                Assert.Equal("", string.Concat(lCopy.Slides.Cast<PowerPoint.Slide>().Select(s => s.Tags[TARGETS] + s.Tags[GROUPS])));
                Assert.Equal("", lCopy.Tags[PCPConstants.PRESENTATION_TAG_TARGETLIST] + lCopy.Tags[PCPConstants.PRESENTATION_TAG_GROUPLIST]);
            });
        }
    }
}

/*
 * Covers cases where names or decks could be mixed up: removing a group from the group list, two
 * open decks with different last choices, names that share text such as Sales and PreSales, and
 * the target used to name an export. Each test sets tags, answers the dialogs through Dialogs and
 * checks the tags or files left behind.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using PresentationControlPanel.Constants;
using Xunit;

namespace PresentationControlPanel.Tests
{
    public class SlipTests
    {
        [Fact]
        public void removedGroupIsClearedFromSlides()
        {
            AddIn.run(() =>
            {
                // Group A is on slide 1 and is also the last group chosen. Removing it must clear
                // both and leave slide 2's B alone.
                AddIn.open(2, "PCPGROUPLIST=A|B", "PCPLASTGROUPS=A");
                AddIn.slide(1).Tags.Add(PCPConstants.SLIDE_TAG_GROUPS, "A|");
                AddIn.slide(2).Tags.Add(PCPConstants.SLIDE_TAG_GROUPS, "B|");
                Dialogs.answer(Dialogs.form<frmListEditor>(f =>
                {
                    Assert.Equal("Group List", f.Text);
                    ListEditorTests.remove(f, "A");
                    Dialogs.press(f, "cmdSave");
                }), Dialogs.message("OK"), Dialogs.message("OK"));
                AddIn.Ribbon.cmdGroupListClick(null);
                Assert.Equal("", AddIn.tag(1, PCPConstants.SLIDE_TAG_GROUPS));
                Assert.Equal("B|", AddIn.tag(2, PCPConstants.SLIDE_TAG_GROUPS));
                Assert.Equal("B", AddIn.Application.ActivePresentation.Tags[PCPConstants.PRESENTATION_TAG_GROUPLIST]);
                Assert.Equal("", AddIn.Application.ActivePresentation.Tags[PCPConstants.PRESENTATION_TAG_LASTGROUPS]);
            });
        }

        [Fact]
        public void targettingOpensWithTheActiveDecksLastChoiceOnly()
        {
            AddIn.run(() =>
            {
                AddIn.open(1, "PCPGROUPLIST=G1|G2", "PCPLASTGROUPS=G1");
                // The second deck is activated, so the form must preselect its G2 rather than the
                // first deck's G1.
                AddIn.open(1, "PCPGROUPLIST=G1|G2", "PCPLASTGROUPS=G2").Windows[1].Activate();
                Dialogs.answer(Dialogs.form<frmTargetting>(f =>
                {
                    Assert.Equal(new object[] { "G2" }, ((CheckedListBox)Dialogs.find(f, "lstGroups")).CheckedItems.Cast<object>());
                    Dialogs.press(f, "cmdCancel");
                }));
                AddIn.Ribbon.cmdPrepareForPrintClick(null);
            });
        }

        [Fact]
        public void namesMatchWholeBetweenSeparators()
        {
            AddIn.run(() =>
            {
                // Each pair shares text: Sales is inside PreSales, and Team is a prefix of Team A.
                AddIn.open(3, "PCPTARGETLIST=Sales|PreSales", "PCPGROUPLIST=Team|Team A");
                AddIn.slide(1).Tags.Add(PCPConstants.SLIDE_TAG_TARGETS, "PreSales|");
                AddIn.slide(3).Tags.Add(PCPConstants.SLIDE_TAG_TARGETS, "PreSales|Sales|");
                AddIn.slide(2).Tags.Add(PCPConstants.SLIDE_TAG_GROUPS, "Team A|");
                AddIn.select(1);
                AddIn.Ribbon.cboTargetChange(null, "1", 1);
                // Slide 1 links only PreSales, so with Sales chosen the toggle is not pressed.
                Assert.False(AddIn.Ribbon.getPressedToggleTarget(null));

                Dialogs.answer(Dialogs.message("Yes"));
                // Clearing Sales removes only the whole Sales entry: slide 3 goes from
                // PreSales|Sales| to PreSales|, and slide 1 is untouched.
                AddIn.Ribbon.cmdClearTargetClick(null);
                Assert.Equal("PreSales|", AddIn.tag(1, PCPConstants.SLIDE_TAG_TARGETS));
                Assert.Equal("PreSales|", AddIn.tag(3, PCPConstants.SLIDE_TAG_TARGETS));

                // Checking Team (index 0) must not count slide 2's Team A as a match, so slide 2
                // ends up hidden for print.
                Dialogs.answer(Dialogs.form<frmTargetting>(f =>
                {
                    ((CheckedListBox)Dialogs.find(f, "lstGroups")).SetItemChecked(0, true);
                    Dialogs.press(f, "cmdOK");
                }));
                AddIn.Ribbon.cmdPrepareForPrintClick(null);
                Assert.Equal(MsoTriState.msoTrue, AddIn.slide(2).SlideShowTransition.Hidden);
            });
        }

        [Fact]
        public void exportIsNamedAfterTheTargetItUsed()
        {
            AddIn.run(() =>
            {
                string lDeck = Path.GetFileNameWithoutExtension(AddIn.open(2, "PCPTARGETLIST=Sales|Marketing").FullName);
                // The ribbon combo is set to Sales, but the export form picks Marketing, and the
                // file name follows the form's choice.
                AddIn.Ribbon.cboTargetChange(null, "1", 1);
                Dialogs.answer(PrepareExportTests.target("Marketing"), Dialogs.message("Yes"), Dialogs.message("OK"), Dialogs.message("OK"));
                AddIn.Ribbon.cmdExportClick(null);
                Assert.True(File.Exists(Path.Combine(AddIn.Folder, lDeck + "_ExportedForMarketing.ppsm")));
            });
        }
    }
}

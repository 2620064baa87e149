/*
 * Exercises the list editor that the Target List and Group List buttons open, typing names and
 * pressing its buttons through Dialogs. Saving writes the list to a presentation tag joined by
 * '|', and the ribbon's target combo then offers those names after '(none)'. Removing a name also
 * strips it from slide tags and from the last-used choice, and two message boxes follow, each
 * answered with OK.
 */
using System.Linq;
using System.Windows.Forms;
using PresentationControlPanel.Constants;
using Xunit;

namespace PresentationControlPanel.Tests
{
    public class ListEditorTests
    {
        /// <summary>
        /// Each name goes through txtItem and cmdAdd, the same path as a user typing it, so the
        /// editor's own checks apply.
        /// </summary>
        internal static void add(Form aEditor, params string[] aNames)
        {
            foreach (string lName in aNames)
            {
                Dialogs.type(aEditor, "txtItem", lName);
                Dialogs.press(aEditor, "cmdAdd");
            }
        }

        internal static void remove(Form aEditor, string aName)
        {
            ListBox lItems = (ListBox)Dialogs.find(aEditor, "lstItems");
            // IndexOf gives -1 for a name not in the list, which leaves nothing selected before
            // Remove is pressed.
            lItems.SelectedIndex = lItems.Items.IndexOf(aName);
            Dialogs.press(aEditor, "cmdRemove");
        }

        [Fact]
        public void addedTargetsAreStoredAndOffered()
        {
            AddIn.run(() =>
            {
                AddIn.open(1);
                Dialogs.answer(Dialogs.form<frmListEditor>(f =>
                {
                    Assert.Equal("Target List", f.Text);
                    add(f, "Sales", "Marketing");
                    Dialogs.press(f, "cmdSave");
                }));
                AddIn.Ribbon.cmdTargetListClick(null);
                Assert.Equal("Sales|Marketing", AddIn.Application.ActivePresentation.Tags[PCPConstants.PRESENTATION_TAG_TARGETLIST]);
                Assert.Equal(new[] { "(none)", "Sales", "Marketing" }, AddIn.targetLabels());
            });
        }

        [Fact]
        public void removedTargetIsClearedFromSlidesAndLastTargets()
        {
            AddIn.run(() =>
            {
                // Slide 1 links both targets, slide 2 links only Sales, and Sales is also the last
                // target chosen. Removing Sales therefore shows both a partial and a full clear.
                AddIn.open(2, "PCPTARGETLIST=Sales|Marketing", "PCPLASTTARGETS=Sales");
                AddIn.slide(1).Tags.Add(PCPConstants.SLIDE_TAG_TARGETS, "Sales|Marketing|");
                AddIn.slide(2).Tags.Add(PCPConstants.SLIDE_TAG_TARGETS, "Sales|");
                Dialogs.answer(Dialogs.form<frmListEditor>(f =>
                {
                    remove(f, "Sales");
                    Dialogs.press(f, "cmdSave");
                }), Dialogs.message("OK"), Dialogs.message("OK"));
                AddIn.Ribbon.cmdTargetListClick(null);
                Assert.Equal("Marketing", AddIn.Application.ActivePresentation.Tags[PCPConstants.PRESENTATION_TAG_TARGETLIST]);
                Assert.Equal("Marketing|", AddIn.tag(1, PCPConstants.SLIDE_TAG_TARGETS));
                Assert.Equal("", AddIn.tag(2, PCPConstants.SLIDE_TAG_TARGETS));
                // PCPLASTTARGETS is emptied rather than left pointing at the removed name.
                Assert.Equal("", AddIn.Application.ActivePresentation.Tags[PCPConstants.PRESENTATION_TAG_LASTTARGETS]);
            });
        }

        [Fact]
        public void cancelAfterAnEditChangesNothing()
        {
            AddIn.run(() =>
            {
                AddIn.open(1, "PCPTARGETLIST=Sales");
                Dialogs.answer(Dialogs.form<frmListEditor>(f =>
                {
                    // Both edits are made before Cancel, so the saved tag must still hold only
                    // Sales.
                    add(f, "Marketing");
                    remove(f, "Sales");
                    Dialogs.press(f, "cmdCancel");
                }));
                AddIn.Ribbon.cmdTargetListClick(null);
                Assert.Equal("Sales", AddIn.Application.ActivePresentation.Tags[PCPConstants.PRESENTATION_TAG_TARGETLIST]);
                Assert.Equal(new[] { "(none)", "Sales" }, AddIn.targetLabels());
            });
        }

        [Fact]
        public void emptyDuplicateAndSeparatedNamesAreRefused()
        {
            AddIn.run(() =>
            {
                AddIn.open(1, "PCPTARGETLIST=Sales");
                Dialogs.answer(Dialogs.form<frmListEditor>(f =>
                {
                    // A blank name, a name already listed and a name containing the '|' separator
                    // are each refused with a message, three in all. The list stays at Sales.
                    add(f, " ", "Sales", "North|South");
                    Assert.Equal(new object[] { "Sales" }, ((ListBox)Dialogs.find(f, "lstItems")).Items.Cast<object>());
                    Dialogs.press(f, "cmdSave");
                }), Dialogs.message("OK"), Dialogs.message("OK"), Dialogs.message("OK"));
                AddIn.Ribbon.cmdTargetListClick(null);
                Assert.Equal(3, Dialogs.Messages.Count);
                Assert.Equal("Sales", AddIn.Application.ActivePresentation.Tags[PCPConstants.PRESENTATION_TAG_TARGETLIST]);
            });
        }
    }
}

/*
 * Drives the slide inspector and the Help button through the add-in's ribbon callbacks. Each
 * dialog a click opens is answered by an action queued beforehand with Dialogs.answer. The
 * inspector tests check that each row mirrors its slide's tags and that the trial refuses to save.
 * The help tests set or delete the manual location in the current user's registry, then match the
 * last message shown. Every test runs its body inside AddIn.run.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using PresentationControlPanel.Constants;
using Xunit;

namespace PresentationControlPanel.Tests
{
    public class InspectorHelpTests
    {
        /// <summary>
        /// The inspector fills itself once its window is activated. Xvfb without a window manager
        /// activates no window, so the first answer raises Activated, as focusing the window does;
        /// the second waits until its timer has built the rows and enabled Save.
        /// </summary>
        private static Dialogs.Answer[] inspector(Action<frmSlideInspector> aAct)
        {
            // The second answer acts only once its predicate sees cmdSave enabled, so aAct never
            // reads a half-built panel. OnActivated is protected on Form, hence the reflection
            // call with an empty EventArgs.
            return new[]
            {
                Dialogs.form<frmSlideInspector>(f => typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { EventArgs.Empty })),
                Dialogs.form(aAct, f => Dialogs.find(f, "cmdSave").Enabled)
            };
        }

        [Fact]
        public void inspectorListsEachSlideAndSavesNothingInTrial()
        {
            AddIn.run(() =>
            {
                // The deck has three slides, two targets and one group in its lists. Only slide 2
                // gets tags, so rows 1 and 3 are the untagged contrast.
                AddIn.open(3, "PCPTARGETLIST=Sales|Marketing", "PCPGROUPLIST=G1");
                AddIn.slide(2).Tags.Add(PCPConstants.SLIDE_TAG_VISIBILITY, "HIDEONPRINT|REMOVENOTES|");
                AddIn.slide(2).Tags.Add(PCPConstants.SLIDE_TAG_TARGETS, "Marketing|");
                AddIn.slide(2).Tags.Add(PCPConstants.SLIDE_TAG_GROUPS, "G1|");
                Dialogs.answer(inspector(f =>
                {
                    // The rows are the ctrlSlideInfo controls inside pnlSlides, one per slide,
                    // each labelled with its slide number.
                    ctrlSlideInfo[] lRows = Dialogs.find(f, "pnlSlides").Controls.OfType<ctrlSlideInfo>().ToArray();
                    Assert.Equal(new[] { "1", "2", "3" }, lRows.Select(r => r.Controls.Find("lblSlide", true).Single().Text));
                    Control lRow = lRows[1];
                    Func<string, bool> lChecked = c => ((CheckBox)lRow.Controls.Find(c, true).Single()).Checked;
                    // The six boxes follow the flag order, so slide 2's HIDEONPRINT and
                    // REMOVENOTES give true at the first and the last place.
                    Assert.Equal(new[] { true, false, false, false, false, true }, new[] { "chkHideOnPrint", "chkHideOnShow", "chkHideFromAll", "chkShowInExport", "chkHideInExport", "chkRemoveNotes" }.Select(lChecked));
                    Assert.Equal(new object[] { "Marketing" }, ((CheckedListBox)lRow.Controls.Find("chklstTargets", true).Single()).CheckedItems.Cast<object>());
                    Assert.Equal(new object[] { "G1" }, ((CheckedListBox)lRow.Controls.Find("chklstGroups", true).Single()).CheckedItems.Cast<object>());
                    // Each row's preview is a 100 by 75 image of its slide.
                    Assert.Equal(new System.Drawing.Size(100, 75), ((PictureBox)lRow.Controls.Find("imgPreview", true).Single()).Image.Size);

                    ((CheckBox)lRow.Controls.Find("chkHideOnPrint", true).Single()).Checked = false;
                    // The print box is unchecked before Save, yet slide 2 must still carry
                    // HIDEONPRINT afterwards, because the trial refuses to save.
                    Dialogs.press(f, "cmdSave");
                }));
                // Queued after the form, this OK answers the trial message that Save raises.
                Dialogs.answer(Dialogs.message("OK"));
                AddIn.Ribbon.cmdInspectSlidesClick(null);
                // Messages[0] is the first message text recorded during the click.
                Assert.Contains("trial mode", Dialogs.Messages[0]);
                Assert.Equal("HIDEONPRINT|REMOVENOTES|", AddIn.tag(2, PCPConstants.SLIDE_TAG_VISIBILITY));
            });
        }

        [Fact]
        public void inspectorCancelCloses()
        {
            AddIn.run(() =>
            {
                AddIn.open(1);
                // Only the inspector's own answers are queued here, and Cancel leaves nothing else
                // to answer.
                Dialogs.answer(inspector(f => Dialogs.press(f, "cmdCancel")));
                AddIn.Ribbon.cmdInspectSlidesClick(null);
            });
        }

        /// <summary>
        /// Sets the registry state, clicks Help and expects the last recorded message to contain
        /// aMessage. A null location deletes the value, and DeleteValue with false does not throw
        /// when the value is already absent.
        /// </summary>
        private static void help(string aLocation, string aMessage)
        {
            using (RegistryKey lKey = Registry.CurrentUser.CreateSubKey(PCPConstants.REGISTRY_PATH))
                if (aLocation == null)
                    lKey.DeleteValue("User Manual Location", false);
                else
                    lKey.SetValue("User Manual Location", aLocation);
            Dialogs.answer(Dialogs.message("OK"));
            AddIn.Ribbon.cmdHelpClick(null);
            // The message itself is the failure text, so a mismatch shows what Help actually said.
            Assert.True(Dialogs.Messages.Last().Contains(aMessage), Dialogs.Messages.Last());
        }

        [Fact]
        public void helpSaysWhyTheManualCannotBeOpened()
        {
            AddIn.run(() =>
            {
                try
                {
                    // The three calls step through the cases in order: no value at all, a folder
                    // that does not exist, then an existing folder without the manual file.
                    help(null, "not available in the registry");
                    help(Path.Combine(AddIn.Folder, "missing"), "location specified in the registry does not exist");
                    help(Directory.CreateDirectory(Path.Combine(AddIn.Folder, "empty")).FullName, "user manual file does not exist");
                }
                finally
                {
                    // Deleting the value again keeps the registry entry from reaching other tests,
                    // even when an assertion above fails.
                    help(null, "not available in the registry");
                }
            });
        }

        [Fact]
        public void helpHandsTheManualToTheSystem()
        {
            AddIn.run(() =>
            {
                string lManual = Directory.CreateDirectory(Path.Combine(AddIn.Folder, "manual")).FullName;
                // Help is expected to find the manual under this name in the registered folder; a
                // minimal PDF header is enough content.
                File.WriteAllText(Path.Combine(lManual, "PCP User Manual.pdf"), "%PDF-1.4");
                try
                {
                    // Mono hands an existing file that is not a program to no viewer (not even
                    // xdg-open), so Process.Start's "Access denied" is what the add-in reports here.
                    help(lManual, "Process.Start");
                }
                finally
                {
                    help(null, "not available in the registry");
                }
            });
        }
    }
}

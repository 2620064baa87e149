/*
 * Drives the ribbon's per-slide commands through their callbacks and checks the slide tags they
 * write. Visibility flags, target links and group links are each kept in one slide tag as values
 * followed by '|'. A toggle reports pressed only when every selected slide has the value. Commands
 * that clear links on a range of slides or across the deck ask a Yes/No question first, answered
 * through Dialogs.
 */
using System;
using System.Windows.Forms;
using PresentationControlPanel.Constants;
using Xunit;

namespace PresentationControlPanel.Tests
{
    public class SlideTagTests
    {
        private const string VISIBILITY = PCPConstants.SLIDE_TAG_VISIBILITY;
        private const string TARGETS = PCPConstants.SLIDE_TAG_TARGETS;
        private const string GROUPS = PCPConstants.SLIDE_TAG_GROUPS;

        /// <summary>
        /// Each entry holds the ribbon control id, the flag value it writes and its click callback,
        /// which takes the new pressed state, so one loop covers all six toggles.
        /// </summary>
        private static readonly Tuple<string, string, Action<bool>>[] fToggles =
        {
            Tuple.Create<string, string, Action<bool>>("cmdToggleHideOnPrint", PCPConstants.TAGVALUE_HIDEONPRINT, p => AddIn.Ribbon.cmdToggleHideOnPrintClick(null, p)),
            Tuple.Create<string, string, Action<bool>>("cmdToggleHideOnShow", PCPConstants.TAGVALUE_HIDEONSHOW, p => AddIn.Ribbon.cmdToggleHideOnShowClick(null, p)),
            Tuple.Create<string, string, Action<bool>>("cmdToggleHideFromEverything", PCPConstants.TAGVALUE_HIDEONALL, p => AddIn.Ribbon.cmdToggleHideFromEverythingClick(null, p)),
            Tuple.Create<string, string, Action<bool>>("cmdToggleShowInExport", PCPConstants.TAGVALUE_SHOWINEXPORT, p => AddIn.Ribbon.cmdToggleShowInExportClick(null, p)),
            Tuple.Create<string, string, Action<bool>>("cmdToggleHideInExport", PCPConstants.TAGVALUE_HIDEINEXPORT, p => AddIn.Ribbon.cmdToggleHideInExportClick(null, p)),
            Tuple.Create<string, string, Action<bool>>("cmdToggleRemoveNotes", PCPConstants.TAGVALUE_REMOVENOTES, p => AddIn.Ribbon.cmdToggleRemoveNotesClick(null, p)),
        };

        private static bool pressed(string aToggle)
        {
            // The ribbon control is read as a CheckBox, whose Checked state stands for the
            // button's pressed state.
            return ((CheckBox)AddIn.control(aToggle)).Checked;
        }

        [Fact]
        public void eachVisibilityToggleSetsAndClearsItsFlag()
        {
            AddIn.run(() =>
            {
                AddIn.open(2);
                // Only slide 1 is selected; slide 2 is the control case that must stay untouched.
                AddIn.select(1);
                foreach (Tuple<string, string, Action<bool>> lToggle in fToggles)
                {
                    // Each click must leave its own value, followed by '|', in slide 1's tag and
                    // show its button pressed.
                    lToggle.Item3(true);
                    Assert.Contains(lToggle.Item2 + "|", AddIn.tag(1, VISIBILITY));
                    Assert.True(pressed(lToggle.Item1), lToggle.Item1);
                }
                foreach (Tuple<string, string, Action<bool>> lToggle in fToggles)
                {
                    lToggle.Item3(false);
                    Assert.False(pressed(lToggle.Item1), lToggle.Item1);
                }
                // Unpressing all six leaves slide 1's tag empty, and slide 2 was never touched.
                Assert.Equal("", AddIn.tag(1, VISIBILITY));
                Assert.Equal("", AddIn.tag(2, VISIBILITY));
            });
        }

        [Fact]
        public void onARangeAToggleIsPressedOnlyWhenEverySlideHasTheFlag()
        {
            AddIn.run(() =>
            {
                AddIn.open(3);
                AddIn.slide(1).Tags.Add(VISIBILITY, "HIDEONPRINT|");
                AddIn.select(1, 2);
                // Slide 1 has the flag and slide 2 does not, so the button is not pressed for the
                // pair.
                Assert.False(pressed("cmdToggleHideOnPrint"));

                // Pressing applies the flag to every selected slide, adding it to slide 2 and
                // leaving slide 1 with a single copy. Slide 3 is outside the selection.
                AddIn.Ribbon.cmdToggleHideOnPrintClick(null, true);
                Assert.True(pressed("cmdToggleHideOnPrint"));
                Assert.Equal(new[] { "HIDEONPRINT|", "HIDEONPRINT|", "" }, new[] { AddIn.tag(1, VISIBILITY), AddIn.tag(2, VISIBILITY), AddIn.tag(3, VISIBILITY) });

                AddIn.select(1, 2);
                Assert.True(pressed("cmdToggleHideOnPrint"));
                // Unpressing clears the flag from both selected slides.
                AddIn.Ribbon.cmdToggleHideOnPrintClick(null, false);
                Assert.False(pressed("cmdToggleHideOnPrint"));
                Assert.Equal("", AddIn.tag(1, VISIBILITY) + AddIn.tag(2, VISIBILITY));
            });
        }

        [Fact]
        public void slidesAreLinkedToTheChosenTargetAndGroup()
        {
            AddIn.run(() =>
            {
                AddIn.open(3, "PCPTARGETLIST=Sales|Marketing", "PCPGROUPLIST=G1");
                // Both combos list '(none)' ahead of the deck's lists, so index 1 is the first
                // listed name.
                Assert.Equal(new[] { "(none)", "Sales", "Marketing" }, AddIn.targetLabels());
                Assert.Equal(new[] { "(none)", "G1" }, AddIn.groupLabels());
                AddIn.select(1, 2);
                Assert.True(AddIn.control("cboTarget").Enabled);
                Assert.True(AddIn.control("cboGroup").Enabled);

                // Choosing index 1 (Sales) and pressing the toggle links both selected slides to
                // Sales.
                AddIn.Ribbon.cboTargetChange(null, "1", 1);
                AddIn.Ribbon.cmdToggleTargetClick(null, true);
                Assert.True(pressed("cmdToggleTarget"));
                AddIn.Ribbon.cboTargetChange(null, "0", 0);
                // With '(none)' chosen the toggle is unpressed, since the slides hold Sales but
                // not NOTARGET. Pressing it adds NOTARGET after Sales, as slide 2 shows.
                Assert.False(AddIn.Ribbon.getPressedToggleTarget(null));
                AddIn.Ribbon.cmdToggleTargetClick(null, true);
                Assert.Equal("Sales|NOTARGET|", AddIn.tag(2, TARGETS));

                // The group toggle stays disabled until a group is chosen in cboGroup.
                Assert.False(AddIn.control("cmdToggleGroup").Enabled);
                AddIn.Ribbon.cboGroupChange(null, "1", 1);
                Assert.True(AddIn.control("cmdToggleGroup").Enabled);
                AddIn.Ribbon.cmdToggleGroupClick(null, true);
                Assert.Equal(new[] { "G1|", "G1|", "" }, new[] { AddIn.tag(1, GROUPS), AddIn.tag(2, GROUPS), AddIn.tag(3, GROUPS) });
            });
        }

        [Fact]
        public void clearingLinksOnARangeAsksFirst()
        {
            AddIn.run(() =>
            {
                AddIn.open(3);
                for (int s = 1; s <= 3; s++)
                {
                    AddIn.slide(s).Tags.Add(TARGETS, "Sales|");
                    AddIn.slide(s).Tags.Add(GROUPS, "G1|");
                    AddIn.slide(s).Tags.Add(VISIBILITY, "HIDEONPRINT|");
                }
                AddIn.select(1);
                // On a single slide the clear runs without a question, and the button then
                // disables because the slide has no target left.
                AddIn.Ribbon.cmdClearLinkToTargetClick(null);
                Assert.Equal("", AddIn.tag(1, TARGETS));
                Assert.False(AddIn.control("cmdClearLinkToTarget").Enabled);

                AddIn.select(1, 2);
                // On a range the clear asks first. No leaves slide 1's group in place, while Yes
                // clears slides 1 and 2 but not slide 3.
                Dialogs.answer(Dialogs.message("No"));
                AddIn.Ribbon.cmdClearLinkToGroupClick(null);
                Assert.Equal("G1|", AddIn.tag(1, GROUPS));
                Dialogs.answer(Dialogs.message("Yes"));
                AddIn.Ribbon.cmdClearLinkToGroupClick(null);
                Assert.Equal(new[] { "", "", "G1|" }, new[] { AddIn.tag(1, GROUPS), AddIn.tag(2, GROUPS), AddIn.tag(3, GROUPS) });

                AddIn.select(2, 3);
                // Both answers are queued. No serves the first clear, which keeps every tag; Yes
                // serves the second, which empties slide 3's three tags while unselected slide 1
                // keeps its visibility flag.
                Dialogs.answer(Dialogs.message("No"), Dialogs.message("Yes"));
                AddIn.Ribbon.cmdClearSlideTagsClick(null);
                Assert.Equal("HIDEONPRINT|", AddIn.tag(2, VISIBILITY));
                AddIn.Ribbon.cmdClearSlideTagsClick(null);
                Assert.Equal("", AddIn.tag(3, TARGETS) + AddIn.tag(3, GROUPS) + AddIn.tag(3, VISIBILITY));
                Assert.Equal("HIDEONPRINT|", AddIn.tag(1, VISIBILITY));
            });
        }

        [Fact]
        public void clearTargetAndClearGroupRemoveEveryLinkToTheChosenOne()
        {
            AddIn.run(() =>
            {
                AddIn.open(2, "PCPTARGETLIST=Sales|Marketing", "PCPGROUPLIST=G1|G2");
                AddIn.slide(1).Tags.Add(TARGETS, "Sales|Marketing|");
                AddIn.slide(2).Tags.Add(TARGETS, "Sales|");
                AddIn.slide(2).Tags.Add(GROUPS, "G1|G2|");
                // Sales is chosen without selecting slides, and the clear removes Sales from every
                // slide that links it.
                AddIn.Ribbon.cboTargetChange(null, "1", 1);
                Dialogs.answer(Dialogs.message("No"), Dialogs.message("Yes"));
                AddIn.Ribbon.cmdClearTargetClick(null);
                Assert.Equal("Sales|", AddIn.tag(2, TARGETS));
                AddIn.Ribbon.cmdClearTargetClick(null);
                // Only the Sales entry goes: slide 1 keeps Marketing, and slide 2 is left empty.
                Assert.Equal(new[] { "Marketing|", "" }, new[] { AddIn.tag(1, TARGETS), AddIn.tag(2, TARGETS) });

                Assert.False(AddIn.control("cmdClearGroup").Enabled);
                // Index 2 is G2, and clearing it leaves G1 on slide 2.
                AddIn.Ribbon.cboGroupChange(null, "2", 2);
                Assert.True(AddIn.control("cmdClearGroup").Enabled);
                Dialogs.answer(Dialogs.message("Yes"));
                AddIn.Ribbon.cmdClearGroupClick(null);
                Assert.Equal("G1|", AddIn.tag(2, GROUPS));
            });
        }

        [Fact]
        public void presentationWideClearsAskFirst()
        {
            AddIn.run(() =>
            {
                AddIn.open(2);
                for (int s = 1; s <= 2; s++)
                {
                    AddIn.slide(s).Tags.Add(TARGETS, "Sales|");
                    AddIn.slide(s).Tags.Add(GROUPS, "G1|");
                    AddIn.slide(s).Tags.Add(VISIBILITY, "HIDEONSHOW|");
                }
                // No, then Yes: the first clear keeps everything, and the second empties only the
                // visibility tags, leaving targets and groups.
                Dialogs.answer(Dialogs.message("No"), Dialogs.message("Yes"));
                AddIn.Ribbon.cmdClearPresentationTagsClick(null);
                Assert.Equal("HIDEONSHOW|", AddIn.tag(2, VISIBILITY));
                AddIn.Ribbon.cmdClearPresentationTagsClick(null);
                Assert.Equal("", AddIn.tag(1, VISIBILITY) + AddIn.tag(2, VISIBILITY));
                Assert.Equal("Sales|G1|", AddIn.tag(2, TARGETS) + AddIn.tag(2, GROUPS));

                Dialogs.answer(Dialogs.message("Yes"), Dialogs.message("Yes"));
                AddIn.Ribbon.cmdClearPresentationTargetsClick(null);
                // Targets are cleared on both slides, while groups remain until the group clear.
                Assert.Equal("G1|", AddIn.tag(1, TARGETS) + AddIn.tag(2, TARGETS) + AddIn.tag(1, GROUPS));
                AddIn.Ribbon.cmdClearPresentationGroupsClick(null);
                Assert.Equal("", AddIn.tag(1, GROUPS) + AddIn.tag(2, GROUPS));
            });
        }
    }
}

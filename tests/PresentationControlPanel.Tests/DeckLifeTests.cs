/*
 * Checks how the add-in's state follows the open decks. Activating a deck reloads the target and
 * group lists from its PCPTARGETLIST and PCPGROUPLIST tags. Closing another deck leaves the state
 * alone, while closing the loaded one disables its commands and empties the lists. After a
 * reported close, the timer loads the active deck again.
 */
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace PresentationControlPanel.Tests
{
    public class DeckLifeTests
    {
        [Fact]
        public void activatingADeckLoadsItsLists()
        {
            AddIn.run(() =>
            {
                PowerPoint.Presentation lFirst = AddIn.open(1, "PCPTARGETLIST=A1", "PCPGROUPLIST=G1");
                AddIn.open(1, "PCPTARGETLIST=B1|B2");
                // B1|B2 gives two entries after the fixed "(none)"; a deck with no PCPGROUPLIST
                // tag gives "(none)" alone.
                Assert.Equal(new[] { "(none)", "B1", "B2" }, AddIn.targetLabels());
                Assert.Equal(new[] { "(none)" }, AddIn.groupLabels());
                lFirst.Windows[1].Activate();
                Assert.Equal(new[] { "(none)", "A1" }, AddIn.targetLabels());
                Assert.Equal(new[] { "(none)", "G1" }, AddIn.groupLabels());
            });
        }

        [Fact]
        public void onlyClosingTheLoadedDeckClearsTheState()
        {
            AddIn.run(() =>
            {
                PowerPoint.Presentation lOther = AddIn.open(1);
                AddIn.open(1, "PCPTARGETLIST=B1");
                lOther.Close();
                Assert.True(AddIn.control("cmdTargetList").Enabled);
                Assert.Equal(new[] { "(none)", "B1" }, AddIn.targetLabels());

                AddIn.Application.ActivePresentation.Close();
                foreach (string lCommand in new[] { "cmdTargetList", "cmdGroupList", "cmdPrepareForPrint", "cmdPrepareForShow", "cmdExport", "cmdInspectSlides", "cmdClearPresentationTags" })
                    Assert.False(AddIn.control(lCommand).Enabled, lCommand);
                Assert.Equal(new[] { "(none)" }, AddIn.targetLabels());
            });
        }

        [Fact]
        public void theTimerLoadsTheActiveDeckWhenNoneIsLoaded()
        {
            AddIn.run(() =>
            {
                PowerPoint.Presentation lDeck = AddIn.open(1);
                // PowerPoint reports the close, then the user cancels it at the save prompt.
                AddIn.Ribbon.PresentationClose(lDeck);
                Assert.False(AddIn.Ribbon.getEnabledInspectSlides(null));
                // waitFor runs the message loop for up to 5 seconds so that the timer can tick.
                // control reads the host's button, so Enabled becoming true shows that the add-in
                // invalidated it.
                AddIn.waitFor(() => AddIn.control("cmdInspectSlides").Enabled);
                Assert.True(AddIn.Ribbon.getEnabledInspectSlides(null));
            });
        }
    }
}

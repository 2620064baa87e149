/*
 * Tests the add-in's start-up and deck-loading behaviour, running each check inside AddIn.run.
 * They expect a data-version tag of "2" on each deck as it loads, older values raised to it and
 * newer ones kept. They also expect ribbon commands to be enabled by slide selection and disabled
 * again when the active deck closes.
 */
using Microsoft.Office.Core;
using PresentationControlPanel.Constants;
using Xunit;

namespace PresentationControlPanel.Tests
{
    public class StartTests
    {
        [Fact]
        public void addInStartsOnTheActiveDeck()
        {
            AddIn.run(() =>
            {
                // The deck was open before the add-in started, so its timer loaded it.
                Assert.Equal("2", AddIn.StartDeck.Tags[PCPConstants.PRESENTATION_TAG_PCPDATAVERSION]);
            });
        }

        [Fact]
        public void loadingStampsTheDataVersionAndKeepsANewDeckSaved()
        {
            AddIn.run(() =>
            {
                Microsoft.Office.Interop.PowerPoint.Presentation lNew = AddIn.Application.Presentations.Add();
                Assert.Equal("2", lNew.Tags[PCPConstants.PRESENTATION_TAG_PCPDATAVERSION]);
                Assert.Equal(MsoTriState.msoTrue, lNew.Saved);

                // A new deck is expected to stay saved, but a deck opened through AddIn.open is
                // expected to end up unsaved after loading.
                Microsoft.Office.Interop.PowerPoint.Presentation lFromFile = AddIn.open(1);
                Assert.Equal("2", lFromFile.Tags[PCPConstants.PRESENTATION_TAG_PCPDATAVERSION]);
                Assert.Equal(MsoTriState.msoFalse, lFromFile.Saved);
            });
        }

        [Fact]
        public void olderDataIsUpgradedAndNewerLeftAlone()
        {
            AddIn.run(() =>
            {
                Assert.Equal("2", AddIn.open(1, "PCPDATAVERSION=1").Tags[PCPConstants.PRESENTATION_TAG_PCPDATAVERSION]);
                // A tag of "3", above the current "2", is expected to come back unchanged.
                Assert.Equal("3", AddIn.open(1, "PCPDATAVERSION=3").Tags[PCPConstants.PRESENTATION_TAG_PCPDATAVERSION]);
            });
        }

        [Fact]
        public void selectingSlidesEnablesTheSlideCommands()
        {
            AddIn.run(() =>
            {
                AddIn.open(2);
                // The ribbon callback is passed null as its control; with no slides selected, the
                // hide-on-print command is expected to be disabled.
                Assert.False(AddIn.Ribbon.getEnabledHideOnPrint(null));
                AddIn.select(1, 2);
                Assert.True(AddIn.Ribbon.getEnabledHideOnPrint(null));
            });
        }

        [Fact]
        public void closingTheActiveDeckClearsTheState()
        {
            AddIn.run(() =>
            {
                AddIn.open(1);
                Assert.True(AddIn.Ribbon.getEnabledInspectSlides(null));
                // Once the active deck is gone, slide inspection is expected to be disabled again.
                AddIn.Application.ActivePresentation.Close();
                Assert.False(AddIn.Ribbon.getEnabledInspectSlides(null));
            });
        }
    }
}

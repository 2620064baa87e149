/*
 * Opens the About dialog from the ribbon and enters a licence key and user name, then checks that
 * activation is refused: the label still says Trial, the message box is shown and answered, and no
 * registered user or Datablock 1 registry value is left.
 */
using Microsoft.Win32;
using PresentationControlPanel.Constants;
using Xunit;

namespace PresentationControlPanel.Tests
{
    public class AboutTests
    {
        [Fact]
        public void activationIsRefusedAndTheAddInStaysInTrial()
        {
            AddIn.run(() =>
            {
                // The answers run in queue order: the About form's answer first. The message box
                // that pressing cmdActivate opens during that answer is then answered with OK.
                Dialogs.answer(Dialogs.form<frmAbout>(f =>
                {
                    Assert.Contains("Trial", Dialogs.find(f, "lblLicence").Text);
                    Dialogs.type(f, "txtLicenceKey", "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY-Z0123-45678");
                    Dialogs.type(f, "txtUserName", "Tester");
                    Dialogs.press(f, "cmdActivate");
                    Assert.Contains("Trial", Dialogs.find(f, "lblLicence").Text);
                    Dialogs.press(f, "cmdOK");
                }), Dialogs.message("OK"));
                AddIn.Ribbon.cmdAboutClick(null);

                Assert.Contains("authentication server", Dialogs.Messages[0]);
                Assert.False(AddIn.Ribbon.licence.registeredUser());
                using (RegistryKey lKey = Registry.CurrentUser.OpenSubKey(PCPConstants.REGISTRY_PATH))
                    Assert.True(lKey == null || lKey.GetValue("Datablock 1") == null);
            });
        }
    }
}

/*
 * Keeps a licence key, user name and activation key for this user, loads them from a registry key
 * at construction, and checks them through classSAAuth against a fixed system id and the machine
 * name. activate and deactivate change the stored values through the authenticator and write them
 * back. verify and validity clear and persist the values when the authenticator rejects them.
 * registeredUser combines a fresh validation with the blocked flag from the last verify, and
 * verifyOnRequestCount reruns verify periodically. The constructor sets the authenticator's keys
 * before loading and verifying, since both go through that authenticator.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using ZaldeLia.Authenticator;
using PresentationControlPanel.Constants;

namespace PresentationControlPanel.Licence
{
    public class PCPLicence
    {
        /// <summary>
        /// Every check treats an empty value in any of these three fields as no licence and skips
        /// the authenticator entirely.
        /// </summary>
        public string licenceKey = "";
        public string userName = "";
        public string activationKey = "";

        private classSAAuth authenticator = new classSAAuth();
        /// <summary>
        /// Changed only by verify, so it keeps its last value whenever verify skips the check
        /// because a field is empty.
        /// </summary>
        private bool licenceBlocked = false;
        /// <summary>
        /// Stays between 0 and VERIFY_REQUESTS - 1 because of the modulo in verifyOnRequestCount.
        /// </summary>
        private int requestCount = 0;

        public PCPLicence()
        {
            authenticator.setencdec("ENCRYPT_KEY_PLACEHOLDER", "DECRYPT_KEY_PLACEHOLDER");
            loadFromRegistry();
            verify();
        }

        /// <summary>
        /// Returns false without a message when any field is empty. When all three are set but
        /// rejected, it clears them, persists the empty values silently and shows an error. Later
        /// calls then return false without contacting the authenticator.
        /// </summary>
        private bool validity()
        {
            bool result = false;
            if (licenceKey != "" && userName != "" && activationKey != "")
            {
                if (!authenticator.validate(Constants.PCPConstants.SAAUTH_SYSTEM_ID, userName, licenceKey, System.Environment.MachineName, activationKey))
                {
                    licenceKey = "";
                    userName = "";
                    activationKey = "";
                    saveToRegistry(true);
                    MessageBox.Show("The licence details are invalid, the licence key, registered user name and activation key do not match.  This instancce of the software is now deactivated!", "Licensing Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// A failed result clears and silently persists the fields. A blocked result sets the flag,
        /// and any other result clears it.
        /// </summary>
        public void verify()
        {
            if (licenceKey != "" && userName != "" && activationKey != "")
            {
                int verifyResult = authenticator.verify(Constants.PCPConstants.SAAUTH_SYSTEM_ID, userName, licenceKey, System.Environment.MachineName, activationKey);
                if (verifyResult == classSAAuth.VERIFY_RESULT_FAILED)
                {
                    licenceKey = "";
                    userName = "";
                    activationKey = "";
                    saveToRegistry(true);
                    licenceBlocked = false;
                }
                else if (verifyResult == classSAAuth.VERIFY_RESULT_BLOCKED)
                {
                    licenceBlocked = true;
                }
                else
                {
                    licenceBlocked = false;
                }
            }
        }

        public void verifyOnRequestCount()
        {
            // With VERIFY_REQUESTS = 5, calls one to four leave the counter at 1 to 4, and the
            // fifth wraps it to 0 and runs verify.
            requestCount = (requestCount + 1) % PCPConstants.VERIFY_REQUESTS;
            if (requestCount == 0)
                verify();
        }

        public bool registeredUser()
        {
            // validity runs on every call, so a rejected licence is cleared here even when the
            // blocked flag is not set.
            return (validity() && !licenceBlocked);
        }

        private bool loadFromRegistry()
        {
            RegistryKey machineUserRegistry;
            bool result = false;

            // The fields are cleared first, so a missing registry key or a read exception leaves
            // no licence loaded.
            licenceKey = "";
            userName = "";
            activationKey = "";
            try
            {
                machineUserRegistry = Registry.CurrentUser;
                try
                {
                    RegistryKey registryPCP;
                    // OpenSubKey returns null when the key is absent, in which case nothing is
                    // read and no message is shown.
                    registryPCP = machineUserRegistry.OpenSubKey(PCPConstants.REGISTRY_PATH);
                    if (registryPCP != null)
                    {
                        try
                        {
                            result = !authenticator.loadFromRegistry(registryPCP, out userName, out licenceKey, out activationKey);
                        }
                        finally
                        {
                            registryPCP.Close();
                        }
                    }
                }
                finally
                {
                    machineUserRegistry.Close();
                }
            }
            catch (Exception error)
            {
                MessageBox.Show("An error occurred reading the system registry (Exception - " + error.ToString() + ")", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return result;
        }

        private bool saveToRegistry(bool silent)
        {
            bool result = false;
            try
            {
                RegistryKey machineUserRegistry = Registry.CurrentUser;

                try
                {
                    // CreateSubKey creates the key if it does not exist yet.
                    RegistryKey registryPCP = machineUserRegistry.CreateSubKey(PCPConstants.REGISTRY_PATH);
                    try
                    {
                        // A false return from the authenticator is turned into an exception, so it
                        // shares the catch block below with registry errors.
                        if (authenticator.saveToRegistry(registryPCP, userName, licenceKey, activationKey) != true)
                            throw new Exception("Exception writing registry");
                    }
                    finally
                    {
                        registryPCP.Close();
                    }
                }
                finally
                {
                    machineUserRegistry.Close();
                }
            }
            catch (Exception)
            {
                // Callers pass silent = true when clearing a rejected licence, so no message is
                // shown, and false for user-initiated activation or deactivation.
                if (!silent)
                    MessageBox.Show("An error occurred saving the changes to your licence details.  You must be an administrator to activate or deactivate the product!", "Licensing Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return result;
        }

        public bool activate(string aKey, string aUserName)
        {
            string encrypted;
            // The encrypted output of authenticate becomes the stored activation key.
            if (authenticator.authenticate(PCPConstants.SAAUTH_SYSTEM_ID, aUserName, aKey, System.Environment.MachineName, out encrypted))
            {
                activationKey = encrypted;
                licenceKey = aKey;
                userName = aUserName;
                // The return value reflects only authentication; a failed registry write is
                // reported by message box but still returns true.
                saveToRegistry(false);
                return true;
            }
            return false;
        }

        public bool deactivate()
        {
            // This uses the currently stored fields. On failure, nothing is cleared or written.
            if (authenticator.deauthenticate(Constants.PCPConstants.SAAUTH_SYSTEM_ID, userName, licenceKey, System.Environment.MachineName, activationKey))
            {
                licenceKey = "";
                userName = "";
                activationKey = "";
                saveToRegistry(false);
                return true;
            }
            return false;
        }
    }
}

/*
 * Handles licence activation for a client: it queries an authorisation server with HTTPS GET
 * requests, keeps the credentials in the registry encrypted with DES, and checks activation keys
 * locally. The constructor sets a certificate callback for the whole process, so once an instance
 * exists, HTTPS requests made through ServicePointManager go through validateCert. setencdec must
 * run before saveToRegistry or loadFromRegistry, because encrypt and decrypt use the key and IV it
 * sets. authenticate, deauthenticate and verify all go through queryAuthServer and handleResponse,
 * which turn HTTP status codes into a result string and an error message; validate needs no
 * network and instead derives the expected key from MD5 hashes.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Net;
using System.Web;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Principal;

namespace ZaldeLia.Authenticator
{
    class classSAAuth
    {
        /// <summary>
        /// DES key and IV bytes; they stay null until setencdec fills them, and encrypt and decrypt
        /// pass them straight to the DES transform.
        /// </summary>
        private byte[] bytesk;
        private byte[] bytesi;

        public string authorisationURL = "https://licensing.example/saauthchecker.php";

        /// <summary>
        /// Result codes returned by verify.
        /// </summary>
        public static int VERIFY_RESULT_FAILED = 0;
        public static int VERIFY_RESULT_OK = 1;
        public static int VERIFY_RESULT_BLOCKED = 2;

        public classSAAuth()
        {
            // The callback is static on ServicePointManager, so it replaces any earlier callback
            // and applies beyond this instance's own requests.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(validateCert);
        }

        /// <summary>
        /// Accepts a chain with no policy errors; otherwise accepts only when GetCertHashString,
        /// the certificate's SHA-1 thumbprint as uppercase hex, equals the constant.
        /// </summary>
        private bool validateCert(Object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
            {
                return true;
            }

            // The authorisation server uses a self signed CA cert, so we just need to check its hash
            return cert.GetCertHashString() == "40A4FB0F302214ACCA1ECB3B8D50E19F6AA120CA";
        }

        private void shiftdigits(ref string digits)
        {
            // Rotates the alphabet left by five, moving the first five characters to the end;
            // Substring(5, 31) needs at least 36 characters, and anything past 36 is dropped.
            digits = digits.Substring(5, 31) + digits.Substring(0, 5);
        }

        /// <summary>
        /// Writes base-36 digits least significant first, rotating the alphabet after each one, and
        /// keeps producing the alphabet's first character once number reaches 0 until enclen
        /// characters exist; with the fresh alphabet, 37 gives 'B' (37 % 36 = 1), then 'G' (1 after
        /// one rotation), then 'K' (0 after two rotations). digits is by ref, so the rotation
        /// carries into the caller's next encode call.
        /// </summary>
        private string encode(int number, ref string digits, int enclen)
        {
            string enc = "";

            while (enc.Length < enclen)
            {
                Int32 remainder = number % 36;
                // For the non-negative values validate passes in, this floor division equals
                // integer division by 36.
                number = Convert.ToInt32(Math.Floor(((double)number) / ((double)36)));
                enc = enc + digits.Substring(remainder, 1);
                shiftdigits(ref digits);
            }

            return enc;
        }

        /// <summary>
        /// Returns the MD5 of the ASCII bytes as 32 uppercase hex characters; Encoding.ASCII turns
        /// non-ASCII characters into '?' before hashing.
        /// </summary>
        private string md5(string input)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                byte[] data = Encoding.ASCII.GetBytes(input);

                // Turn byte array into string
                byte[] hashData = md5Hash.ComputeHash(data);
                StringBuilder returnValue = new StringBuilder();
                for (int i = 0; i < hashData.Length; i++)
                {
                    returnValue.Append(hashData[i].ToString("X2"));
                }

                return returnValue.ToString();
            }
        }

        /// <summary>
        /// Null or empty input returns "" without touching DES, which is how missing registry
        /// values come back empty. Otherwise the text is base64-decoded, DES-decrypted with the
        /// provider's default mode and padding, and read as text; bad base64 or padding throws to
        /// the caller.
        /// </summary>
        private string decrypt(string cryptedString)
        {
            if (!String.IsNullOrEmpty(cryptedString))
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                MemoryStream memStream = new MemoryStream(Convert.FromBase64String(cryptedString));
                CryptoStream crStream = new CryptoStream(memStream, des.CreateDecryptor(bytesk, bytesi), CryptoStreamMode.Read);
                StreamReader strmReader = new StreamReader(crStream);
                return strmReader.ReadToEnd();

            }
            return "";
        }

        /// <summary>
        /// Mirror of decrypt: null or empty gives "", anything else becomes base64 of the DES
        /// ciphertext.
        /// </summary>
        private string encrypt(string originalString)
        {
            if (!String.IsNullOrEmpty(originalString))
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                MemoryStream memStream = new MemoryStream();
                CryptoStream crStream = new CryptoStream(memStream, des.CreateEncryptor(bytesk, bytesi), CryptoStreamMode.Write);
                StreamWriter strmWriter = new StreamWriter(crStream);
                strmWriter.Write(originalString);
                strmWriter.Flush();
                // Writes the final padded block; without it the last block would be missing from
                // memStream.
                crStream.FlushFinalBlock();
                strmWriter.Flush();
                // GetBuffer can be longer than the data written, so the length limits the encoding
                // to the real ciphertext.
                return Convert.ToBase64String(memStream.GetBuffer(), 0, (int)memStream.Length);

            }
            return "";
        }

        /// <summary>
        /// i becomes the IV and k the key, as ASCII bytes; DES needs 8 bytes for each, or creating
        /// the transform throws.
        /// </summary>
        public void setencdec(string i, string k)
        {
            bytesi = System.Text.Encoding.ASCII.GetBytes(i);
            bytesk = System.Text.Encoding.ASCII.GetBytes(k);
        }

        /// <summary>
        /// A null key returns false without a message. Any exception is shown in a message box and
        /// gives false, and values written before the failure stay in the registry.
        /// </summary>
        public bool saveToRegistry(RegistryKey key, string username, string licencekey, string activationkey)
        {
            bool result = false;
            if (key != null)
            {
                try
                {
                    key.SetValue("Datablock 1", encrypt(username));
                    key.SetValue("Datablock 2", encrypt(licencekey));
                    key.SetValue("Datablock 3", encrypt(activationkey));
                    result = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// The outs start as "" so a null key leaves them empty. If a later value fails to cast or
        /// decrypt, the values decrypted before it keep their content while the method returns
        /// false; a missing value reads as "" and decrypts to "".
        /// </summary>
        public bool loadFromRegistry(RegistryKey key, out string username, out string licencekey, out string activationkey)
        {
            bool result = false;
            username = "";
            licencekey = "";
            activationkey = "";

            if (key != null)
            {
                try
                {
                    username = decrypt((string)key.GetValue("Datablock 1", ""));
                    licencekey = decrypt((string)key.GetValue("Datablock 2", ""));
                    activationkey = decrypt((string)key.GetValue("Datablock 3", ""));
                    result = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the whole body, trims it, and maps the status code: 401 marks the result BLOCKED,
        /// 403 gives only a message, 200 returns the body for the three known commands, and every
        /// other status sets exit.
        /// </summary>
        private void handleResponse(string command, HttpWebResponse response, out string result, out string errorMessage)
        {
            result = "";
            errorMessage = "";

            StringBuilder builder = new StringBuilder();
            byte[] buffer = new byte[8192];
            string text = "";

            Stream stream = response.GetResponseStream();
            string temp = null;
            int count = 0;
            bool exit = false;

            if (stream != null)
            {
                do
                {
                    count = stream.Read(buffer, 0, buffer.Length);

                    if (count != 0)
                    {
                        // Each chunk is decoded on its own as ASCII, and any non-ASCII byte
                        // becomes '?'.
                        temp = Encoding.ASCII.GetString(buffer, 0, count);
                        builder.Append(temp);
                    }
                }
                while (count > 0);

                text = builder.ToString();
                text = text.Trim();

                switch (response.StatusCode)
                {
                    case HttpStatusCode.BadRequest:
                        errorMessage = "The request to the authentication system was malformed, request failed (" + response.StatusCode.ToString() + "/" + text + ")";
                        exit = true;
                        break;
                    case HttpStatusCode.Unauthorized:
                        errorMessage = "Your request could not be completed for the following reason:-" + "\r\n" + "\r\n" + text;
                        // "BLOCKED" is the marker that authenticate and verify test for.
                        result = "BLOCKED";
                        break;
                    case HttpStatusCode.Forbidden:
                        errorMessage = "Your request could not be completed for the following reason:-" + "\r\n" + "\r\n" + text;
                        break;
                    case HttpStatusCode.InternalServerError:
                        errorMessage = "A server error occurred whilslt processing your request, the message from the server was:-" + "\r\n" + "\r\n" + text;
                        exit = true;
                        break;
                    case HttpStatusCode.OK:
                        // Only these three commands are accepted; any other command on a 200
                        // response gives an empty result and sets exit.
                        if (command == "AUTH" || command == "DEAUTH" || command == "CHECK")
                        {
                            result = text;
                        }
                        else
                        {
                            errorMessage = "Unknown command (" + command + ") encountered!";
                            exit = true;
                        }
                        break;
                    default:
                        errorMessage = "An unhandled error has occurred during the activation/deactivation process (" + response.StatusCode.ToString() + "/" + text + ")";
                        exit = true;
                        break;
                }
            }
            else
            {
                errorMessage = "An external error occurred, no response was received from the authorisation server";
                exit = true;
            }

            if (exit)
            {
                // For CHECK, cases that set exit (400, 500, an unhandled status, or no response
                // stream) return "OK", which verify reports as VERIFY_RESULT_OK; 401 and 403 are
                // not in this set.
                if (command == "CHECK")
                {
                    result = "OK";
                }
            }
        }

        private string queryAuthServer(string command, string systemid, string username, string licencekey, string machineId, string activationKey, bool silent)
        {
            string request;
            HttpWebResponse response;
            string result = "";
            string errorMessage = "";
            string url = "";
            bool exit = false;

            // Every value except command is URL-encoded, and lusr carries the current Windows
            // account name.
            request = "DBGSESSID=0&saah=SAAuthRequestHeader&saav=1.0.0&com=" + command + "&sys=" + HttpUtility.UrlEncode(systemid) + "&usr=" + HttpUtility.UrlEncode(username) + "&key=" + HttpUtility.UrlEncode(licencekey) + "&mac=" + HttpUtility.UrlEncode(machineId) + "&lusr=" + HttpUtility.UrlEncode(WindowsIdentity.GetCurrent().Name);

            // act is sent only when an activation key is given; authenticate passes "".
            if (activationKey != "")
            {
                request = request + "&act=" + HttpUtility.UrlEncode(activationKey);
            }

            url = authorisationURL + "?" + request;

            HttpWebRequest webRequest;
            webRequest = (HttpWebRequest)WebRequest.Create(url);
            webRequest.UserAgent = "SAAuthClient";

            try
            {
                // A 5000 ms timeout; when it expires a WebException is thrown and handled by the
                // non-protocol branch.
                webRequest.Timeout = 5000;

                response = (HttpWebResponse)webRequest.GetResponse();
                handleResponse(command, response, out result, out errorMessage);
                response.Close();
            }
            catch (WebException ex)
            {
                // A ProtocolError means the server answered with a non-success status, and that
                // response still carries the status and body handleResponse needs.
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    handleResponse(command, (HttpWebResponse)ex.Response, out result, out errorMessage);
                }
                else
                {
                    // The message is built even when silent, but silent suppresses the message box
                    // below.
                    errorMessage = "An web exception occurred communicating with the authentication server.  The exception was:-\r\n\r\n" + ex.ToString();
                    exit = true;
                }
            }
            catch (Exception ex)
            {
                if (!(silent))
                {
                    errorMessage = "An exception occurred communicating with the authentication server.  The exception was:-\r\n\r\n" + ex.ToString();
                }
                exit = true;
            }

            if (errorMessage != "" && !(silent))
            {
                MessageBox.Show(errorMessage, "Authentication Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // For CHECK, a transport failure or other exception also yields "OK", so verify
            // succeeds when the server cannot be reached.
            if (exit)
            {
                if (command == "CHECK")
                {
                    result = "OK";
                }
            }
            return result;
        }

        /// <summary>
        /// Any non-empty body other than BLOCKED is taken as the activation key. Errors give "" for
        /// AUTH, because only CHECK is turned into "OK", so the method returns false with an empty
        /// key.
        /// </summary>
        public bool authenticate(string authsystemid, string username, string licencekey, string machineid, out string activationkey)
        {
            bool result = false;
            string response;
            response = queryAuthServer("AUTH", authsystemid, username, licencekey, machineid, "", false);

            if (response != "")
            {
                if (response != "BLOCKED")
                {
                    activationkey = response;
                    result = true;
                }
                else
                {
                    activationkey = "";
                }
            }
            else
            {
                activationkey = "";
            }

            return result;
        }

        /// <summary>
        /// Succeeds only when the trimmed body is exactly "OK"; every error path gives "" and
        /// returns false.
        /// </summary>
        public bool deauthenticate(string authsystemid, string username, string licencekey, string machineid, string activationkey)
        {
            bool result = false;
            string response;

            response = queryAuthServer("DEAUTH", authsystemid, username, licencekey, machineid, activationkey, false);
            if (response != "")
            {
                if (response == "OK")
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Runs silently; "OK" maps to VERIFY_RESULT_OK, "BLOCKED" to VERIFY_RESULT_BLOCKED, and
        /// any other text, including "", maps to VERIFY_RESULT_FAILED.
        /// </summary>
        public int verify(string authsystemid, string username, string licencekey, string machineid, string activationkey)
        {
            int result = VERIFY_RESULT_FAILED;
            string response;

            response = queryAuthServer("CHECK", authsystemid, username, licencekey, machineid, activationkey, true);
            if (response != "")
            {
                if (response == "OK")
                {
                    result = VERIFY_RESULT_OK;
                }
                else
                {
                    if (response == "BLOCKED")
                    {
                        result = VERIFY_RESULT_BLOCKED;
                    }
                }
            }

            return result;
        }

        public bool validate(string authsystemid, string username, string licencekey, string machineid, string activationkey)
        {
            // Builds a 29-character code from 10 characters for the machine id, 10 for the
            // username and 9 for the licence. The alphabet d is shared by all three encode calls,
            // so each character depends on how many were encoded before it.
            bool result = true;
            string d = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            string valid;
            Int32 temp;

            // Get the machineid stuff
            string machineio = md5(machineid);
            // Seven hex digits give 0 to 268435455, which fits in an Int32 and needs at most 6
            // base-36 digits, so the last places of each 10-character block are padding.
            temp = Convert.ToInt32(machineio.Substring(0, 7), 16);
            valid = encode(temp, ref d, 10);

            // Get the user stuff
            machineio = md5(username);
            temp = Convert.ToInt32(machineio.Substring(0, 7), 16);
            valid = valid + encode(temp, ref d, 10);

            // Licence code
            if (licencekey.Length == 41)
            {
                // A 41-character licence is read as seven 5-character groups with one separator at
                // positions 5, 11, 17, 23, 29 and 35; the separators are dropped before hashing.
                // Any other length encodes 0, whose 9 characters are only padding.
                string lk = licencekey.Substring(0, 5) + licencekey.Substring(6, 5) + licencekey.Substring(12, 5) + licencekey.Substring(18, 5) + licencekey.Substring(24, 5) + licencekey.Substring(30, 5) + licencekey.Substring(36, 5);

                machineio = md5(lk);
                temp = Convert.ToInt32(machineio.Substring(0, 7), 16);
            }
            else
            {
                temp = 0;
            }

            valid = valid + encode(temp, ref d, 9);

            // Activation code
            string a;

            // Groups the 29 characters as 5-5-5-5-5-4 with dashes, 34 characters in all.
            a = valid.Substring(0, 5) + "-" + valid.Substring(5, 5) + "-" + valid.Substring(10, 5) + "-" + valid.Substring(15, 5) + "-" + valid.Substring(20, 5) + "-" + valid.Substring(25, 4);
            // An ordinal, case-sensitive prefix test, so an activation key with extra trailing
            // characters still validates.
            result = activationkey.StartsWith(a, StringComparison.Ordinal);
            return result;
        }
    }
}

/*
 * Works out the trial expiry date by keeping it in a per-user registry value, hidden inside a
 * GUID-shaped string. On the first call the value is missing, so the date 31 days from now is
 * encoded and written. Later calls read back the stored string instead. Either way the string is
 * decoded to yyyyMMdd digits and parsed into a DateTime. EncryptTrialKey and DecryptTrialKey must
 * agree on character positions 19 to 22.
 */
using System;
using System.Text;
using Unity.TimeboxerApp.Exceptions;
using Microsoft.Win32;

namespace Unity.TimeboxerApp.Deployment {
    internal class TrialUtil {

        internal static DateTime GetTrialExpiryDate() {
            string dateStr = "";
            string valueStr = "";
            // CreateSubKey opens each key if it exists and creates it otherwise, so the chain also
            // works on a first run.
            RegistryKey rk = Registry.CurrentUser.
                CreateSubKey("Software").
                CreateSubKey("Microsoft").
                CreateSubKey("Windows").
                CreateSubKey("CurrentVersion").
                CreateSubKey("Explorer").
                CreateSubKey("SysType");
            object value = rk.GetValue("xtype");
            // Only a missing value writes a new date, so the 31 days count from the first call,
            // not from each start.
            if (value == null) {
                DateTime dt = DateTime.Now;
                dateStr = dt.AddDays(31).ToString("yyyyMMdd");
                valueStr = EncryptTrialKey(dateStr);
                rk.SetValue("xtype", valueStr);
            } else {
                valueStr = value.ToString();
            }
            dateStr = DecryptTrialKey(valueStr);
            // Expects exactly eight digits; a non-digit, or a month or day out of range, throws
            // here.
            DateTime expiryDate = new DateTime(int.Parse(dateStr.Substring(0, 4)),
                int.Parse(dateStr.Substring(4, 2)),
                int.Parse(dateStr.Substring(6, 2)));
            return expiryDate;
        }

        private static string EncryptTrialKey(string dateStr) {
            // dateStr must be a 'yyyyMMdd' format else throw exception
            if (dateStr.Length != 8) {
                throw new LicenseValidationException("", "Trial Validation Exception 10001");
            }
            StringBuilder cipherKey = new StringBuilder("");
            string encodedString = "";
            for (int i = 0; i < 8; i += 2) {
                // Each two-digit pair becomes the character with that code, e.g. "05" parses to 5
                // and appends character code 5, so four characters hold the whole date.
                short dateVal = short.Parse(dateStr.Substring(i, 2));
                cipherKey.Append((char)dateVal);
            }
            // Encoded key must be 4 charaters else throw exception
            if (cipherKey.Length != 4) {
                throw new LicenseValidationException("", "Trial Validation Exception 10002");
            }
            // The key replaces positions 19 to 22 of a "D" GUID, which is its fourth hex group,
            // while the hyphens at 18 and 23 stay, so the result is still 36 characters long.
            string guid = Guid.NewGuid().ToString("D");
            encodedString = 
                guid.Substring(0, 19) + 
                cipherKey.ToString() +
                guid.Substring(23);
            return encodedString;
        }

        private static string DecryptTrialKey(string cipher) {
            StringBuilder sb = new StringBuilder("");
            // Each character's code is padded to two digits, e.g. code 7 gives "07", and codes
            // above 99 throw because no two-digit pair makes them.
            string encodedKey = cipher.Substring(19, 4);
            foreach (char encodedChar in encodedKey.ToCharArray()) {
                int charVal = (int)encodedChar;
                string charStr = charVal.ToString();
                if (charStr.Length > 2) {
                    throw new LicenseValidationException("", "Trial Validation Exception 10003");
                }
                if (charStr.Length == 0) {
                    sb.Append("00");
                }
                if (charStr.Length == 1) {
                    sb.Append("0");
                }
                sb.Append(charStr);
            }
            return sb.ToString();
        }
    } //End of Class TrialUtil
} //End of namespace

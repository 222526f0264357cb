using Microsoft.Win32;
using Unity.TimeboxerApp.Exceptions;

namespace Unity.TimeboxerApp.Deployment
{
    /// <summary>
    /// The product licence: a serial number (value SerialNumber) that an installed licence stores
    /// under the program's machine key, the one UpdateManager reads too. Without one the copy is a trial.
    /// </summary>
    internal class LicenseUtil
    {
        internal static bool DoesProductLicenseExist()
        {
            return ReadSerialNumber() != null;
        }

        internal static string GetSerialNumber()
        {
            string serial = ReadSerialNumber();
            if (serial == null)
            {
                throw new LicenseValidationException("", "No licence is installed");
            }
            return serial;
        }

        private static string ReadSerialNumber()
        {
            RegistryKey appRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Unity Information Systems\\Timebox Manager");
            object serial = appRegKey == null ? null : appRegKey.GetValue("SerialNumber");
            return serial == null || serial.ToString().Length == 0 ? null : serial.ToString();
        }
    }
}

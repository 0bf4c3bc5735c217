/*
 * Writes or blanks four license values under HKEY_LOCAL_MACHINE, at the subkey that LicenseData
 * computes.
 */
using Microsoft.Win32;

namespace RegProducts
{
    public static class LicenseService
    {
        public const string CompanyNameRegistryName = "CompanyName";
        public const string DateRegistryName = "Date";
        public const string SerialNumberRegistryName = "SerialNumber";
        public const string SoftwareKeyRegistryName = "SoftwareKey";

        /// <summary>
        /// CreateSubKey opens the key if it exists or creates the whole path, so a first save needs
        /// no setup. Without write access to the machine hive it throws, and the caller maps that
        /// to an error exit.
        /// </summary>
        public static void SaveLicense(LicenseData licenseData)
        {
            using (var subKey = Registry.LocalMachine.CreateSubKey(licenseData.RegistrySubKey))
            {
                subKey.SetValue(CompanyNameRegistryName, licenseData.CompanyName);
                subKey.SetValue(DateRegistryName, licenseData.Date);
                subKey.SetValue(SerialNumberRegistryName, licenseData.SerialNumber);
                subKey.SetValue(SoftwareKeyRegistryName, licenseData.SoftwareKey);
            }
        }

        /// <summary>
        /// Keeps the key and its value names but empties their values, while still stamping the
        /// current date.
        /// </summary>
        public static void ClearLicense(LicenseData licenseData)
        {
            using (var subKey = Registry.LocalMachine.CreateSubKey(licenseData.RegistrySubKey))
            {
                subKey.SetValue(CompanyNameRegistryName, string.Empty);
                subKey.SetValue(DateRegistryName, licenseData.Date);
                subKey.SetValue(SerialNumberRegistryName, string.Empty);
                subKey.SetValue(SoftwareKeyRegistryName, string.Empty);
            }
        }
    }
}

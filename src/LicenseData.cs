/*
 * Turns a validated argument dictionary into the command and values to write, plus the registry
 * path they go under.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using static RegProducts.ArgumentsHelper;

namespace RegProducts
{
    public class LicenseData
    {
        /// <summary>
        /// Expects a dictionary that has already passed IsValidArguments. A missing key throws
        /// KeyNotFoundException, which Program turns into the Error exit code.
        /// </summary>
        public LicenseData(Dictionary<string, string> argsByName)
        {
            // The class prefix is needed because, inside this class, VendorName means the
            // property, not the imported constant.
            VendorName = argsByName[ArgumentsHelper.VendorName];
            ProductName = argsByName[ArgumentsHelper.ProductName];
            // With vendor V and product P, this is Software\V\P\License.
            RegistrySubKey = $@"Software\{VendorName}\{ProductName}\License";

            var command = argsByName[CommandName];
            if (command.Equals(SaveLicenseCommand, StringComparison.OrdinalIgnoreCase))
            {
                Command = LicenseCommand.SaveLicense;
                CompanyName = argsByName[ArgumentsHelper.CompanyName];
                SerialNumber = argsByName[SerialNumberName];
                SoftwareKey = argsByName[SoftwareKeyName];
            }
            else if (command.Equals(ClearLicenseCommand, StringComparison.OrdinalIgnoreCase))
            {
                Command = LicenseCommand.ClearLicense;
                CompanyName = string.Empty;
                SerialNumber = string.Empty;
                SoftwareKey = string.Empty;
            }
            else
            {
                // Company, serial and key stay null here, and Program never passes this case to
                // the service.
                Command = LicenseCommand.Undefined;
            }
        }

        public LicenseCommand Command { get; private set; }
        public string VendorName { get; private set; }
        public string ProductName { get; private set; }
        public string CompanyName { get; private set; }
        /// <summary>
        /// Recomputed on every read in the invariant short date form, MM/dd/yyyy.
        /// </summary>
        public string Date => DateTime.Now.ToString("d", CultureInfo.InvariantCulture);
        public string SerialNumber { get; private set; }
        public string SoftwareKey { get; private set; }
        public string RegistrySubKey { get; private set; }
    }
}

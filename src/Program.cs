/*
 * Entry point that parses and validates the arguments, builds LicenseData, runs the matching
 * registry command and maps each outcome to an exit code.
 */
using System;

namespace RegProducts
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var argsByName = ArgumentsHelper.GetArgumentsAsDictionary(args);

            // Validation comes before the try block, so bad arguments yield InvalidArguments,
            // never Error.
            if (ArgumentsHelper.IsValidArguments(argsByName) == false)
            {
                return (int)ExitCodes.InvalidArguments;
            }

            try
            {
                var licenseData = new LicenseData(argsByName);
                switch (licenseData.Command)
                {
                    case LicenseCommand.SaveLicense:
                        LicenseService.SaveLicense(licenseData);
                        return (int)ExitCodes.Success;
                    case LicenseCommand.ClearLicense:
                        LicenseService.ClearLicense(licenseData);
                        return (int)ExitCodes.Success;

                    default:
                        return (int)ExitCodes.InvalidArguments;
                }
            }
            catch (Exception)
            {
                // Any failure while building the data or writing the registry ends here as exit
                // code 2.
                return (int)ExitCodes.Error;
            }
        }
    }
}

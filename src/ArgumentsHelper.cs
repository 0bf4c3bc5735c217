/*
 * Parses name=value command-line arguments into a case-insensitive dictionary and checks that the
 * names a license command needs are present and non-empty. GetArgumentsAsDictionary must run
 * first, and the public IsValidArguments then works on its result. Both rely on the private
 * helpers for the per-argument checks. If any token lacks '=', the result is an empty dictionary,
 * which the validator rejects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static System.String;

namespace RegProducts
{
    public static class ArgumentsHelper
    {
        public const string CommandName = "command";
        public const string VendorName = "vendor";
        public const string ProductName = "product";
        public const string CompanyName = "company";
        public const string SerialNumberName = "serial";
        public const string SoftwareKeyName = "key";
        public const string SaveLicenseCommand = "/save";
        public const string ClearLicenseCommand = "/clear";

        /// <summary>
        /// Keys compare ordinally and ignore case, so "Vendor=V" and "vendor=V" land on one entry.
        /// </summary>
        public static Dictionary<string, string> GetArgumentsAsDictionary(string[] args)
        {
            var argsByName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // One malformed token discards the whole set rather than skipping just that token.
            if (IsValidArguments(args) == false)
            {
                return argsByName;
            }

            foreach (var line in args)
            {
                // Both the name and the value are trimmed, so " key = abc " is stored as "key" ->
                // "abc". Only the first '=' splits, so a value may itself hold '='. A name given
                // twice keeps its last value.
                var lineParts = line.Split(new[] { '=' }, 2).Select(item => item.Trim());
                argsByName[lineParts.First()] = lineParts.Last();
            }

            return argsByName;
        }

        /// <summary>
        /// "/save" also needs company, serial and key, and every other command value passes here.
        /// For example, command=/clear with vendor and product is valid. An unknown command also
        /// passes and is rejected later, when it maps to Undefined.
        /// </summary>
        public static bool IsValidArguments(Dictionary<string, string> argsByName)
        {
            if (argsByName is null || 
                argsByName.Any() == false)
            {
                return false;
            }

            var hasRequiredArguments = argsByName.HasValidArgument(CommandName) &&
                                       argsByName.HasValidArgument(VendorName) &&
                                       argsByName.HasValidArgument(ProductName);

            if (hasRequiredArguments == false)
            {
                return false;
            }

            var command = argsByName[CommandName];
            if (command.Equals(SaveLicenseCommand, StringComparison.OrdinalIgnoreCase))
            {
                var hasLicenseArguments = argsByName.HasValidArgument(CompanyName) &&
                                          argsByName.HasValidArgument(SerialNumberName) &&
                                          argsByName.HasValidArgument(SoftwareKeyName);
                return hasRequiredArguments && hasLicenseArguments;
            }

            return hasRequiredArguments;
        }

        /// <summary>
        /// Values are trimmed when parsed, so a whitespace-only value arrives here as empty and
        /// counts as missing.
        /// </summary>
        private static bool HasValidArgument(this Dictionary<string, string> argsByName, string argName)
        {
            var hasArgument = argsByName.TryGetValue(argName, out var argValue);
            var hasValue = IsNullOrEmpty(argValue) == false;
            return hasArgument && hasValue;
        }

        private static bool IsValidArguments(string[] args)
        {
            if (args is null ||
                args.Length == 0)
            {
                return false;
            }

            return args.All(arg => arg.Contains('='));
        }
    }
}

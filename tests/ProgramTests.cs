/*
 * Tests call Program.Main with name=value arguments, as the installer does, and check the exit
 * code and the values left under HKEY_LOCAL_MACHINE. The static constructor points the registry at
 * a new temporary folder, so each test run starts with an empty hive. All tests share that hive,
 * so they write to different vendor or product subkeys.
 */
using System;
using System.Globalization;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace RegProducts.Tests
{
    /// <summary>
    /// Runs Program.Main as the installer does and reads the values back from HKEY_LOCAL_MACHINE.
    /// Under Mono that hive lives in the folder MONO_REGISTRY_PATH names, here a fresh temporary one.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// The Guid gives each run its own folder, and the variable is set here so it is in place
        /// before any test touches Registry.
        /// </summary>
        static ProgramTests()
        {
            var registryPath = Path.Combine(Path.GetTempPath(), "RegProducts.Tests." + Guid.NewGuid());
            Directory.CreateDirectory(registryPath);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registryPath);
        }

        /// <summary>
        /// The expected Date is the invariant short date pattern, MM/dd/yyyy, for the current local
        /// day.
        /// </summary>
        private static string Today => DateTime.Now.ToString("d", CultureInfo.InvariantCulture);

        [Fact]
        public void SaveWritesTheLicenseValues()
        {
            // The arguments mix upper and lower case in names and values. The last one has spaces
            // around it and '=' inside its value. The assertions show that names match regardless
            // of case, text is trimmed, and only the first '=' splits the pair.
            var exitCode = Program.Main(new[]
            {
                "Command=/SAVE", "VENDOR=Acme", "product=Widget", "company=Acme Ltd", "serial=123", " key = ab=c== "
            });

            Assert.Equal((int)ExitCodes.Success, exitCode);
            using (var key = Registry.LocalMachine.OpenSubKey(@"Software\Acme\Widget\License"))
            {
                Assert.Equal("Acme Ltd", key.GetValue("CompanyName"));
                Assert.Equal("123", key.GetValue("SerialNumber"));
                Assert.Equal("ab=c==", key.GetValue("SoftwareKey"));
                Assert.Equal(Today, key.GetValue("Date"));
            }
        }

        [Fact]
        public void ClearEmptiesTheSavedLicenseValues()
        {
            Program.Main(new[]
            {
                "command=/save", "vendor=Acme", "product=Gadget", "company=Acme Ltd", "serial=123", "key=abc"
            });

            // Saving first makes sure the key already holds values for clear to empty, and Date is
            // still expected to be today.
            var exitCode = Program.Main(new[] { "command=/clear", "vendor=Acme", "product=Gadget" });

            Assert.Equal((int)ExitCodes.Success, exitCode);
            using (var key = Registry.LocalMachine.OpenSubKey(@"Software\Acme\Gadget\License"))
            {
                Assert.Equal(string.Empty, key.GetValue("CompanyName"));
                Assert.Equal(string.Empty, key.GetValue("SerialNumber"));
                Assert.Equal(string.Empty, key.GetValue("SoftwareKey"));
                Assert.Equal(Today, key.GetValue("Date"));
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("command=/clear vendor=Invalid product")]
        [InlineData("command=/clear product=Widget")]
        [InlineData("command=/save vendor=Invalid product=Widget company=C serial= key=K")]
        [InlineData("command=/save vendor=Invalid product=Widget company=C serial=1")]
        [InlineData("command=/list vendor=Invalid product=Widget")]
        public void InvalidArgumentsWriteNothing(string commandLine)
        {
            // Splitting on spaces and dropping empty entries turns "" into no arguments at all.
            // The other cases lack a vendor or product, give an empty serial, omit the key, or use
            // an unknown command.
            var args = commandLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            var exitCode = Program.Main(args);

            Assert.Equal((int)ExitCodes.InvalidArguments, exitCode);
            Assert.Null(Registry.LocalMachine.OpenSubKey(@"Software\Invalid"));
        }

        [Fact]
        public void RefusedWriteReturnsError()
        {
            // Registry key names are limited to 255 characters, so this valid-looking call fails
            // while writing and returns Error rather than InvalidArguments.
            var vendor = new string('v', 256);

            var exitCode = Program.Main(new[]
            {
                "command=/save", "vendor=" + vendor, "product=Widget", "company=C", "serial=1", "key=K"
            });

            Assert.Equal((int)ExitCodes.Error, exitCode);
        }
    }
}

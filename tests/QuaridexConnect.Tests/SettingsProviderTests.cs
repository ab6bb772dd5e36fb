/*
 * Checks that SettingsProvider reads BaudRate, DataBits, StopBits and Parity from appSettings,
 * using a private config file. The config path is set at module load. Each test writes its values
 * and refreshes the section before it builds the provider, and Dispose restores an empty
 * configuration.
 */
using System;
using System.Configuration;
using System.IO;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using SettingsProvider = Quaridex.Connect.Core.Providers.SettingsProvider;
using Xunit;

namespace Quaridex.Connect.Tests
{
    public sealed class SettingsProviderTests : IDisposable
    {
        private static readonly string configFile = Path.Combine(AppContext.BaseDirectory, "settings-test.config");

        // ConfigurationManager reads the test host's config unless pointed elsewhere before its first read.
        [ModuleInitializer]
        internal static void UseOwnConfigFile() => AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", configFile);

        /// <summary>
        /// Empties the file and drops the cached section, so a later test starts from defaults and
        /// not from these values.
        /// </summary>
        public void Dispose()
        {
            File.WriteAllText(configFile, "<configuration />");
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// ConfigurationManager caches appSettings after the first read. Without RefreshSection,
        /// the rewritten file would be ignored.
        /// </summary>
        private void WriteSettings(string baudRate, string dataBits, string stopBits, string parity)
        {
            File.WriteAllText(configFile, $@"<configuration><appSettings>
  <add key=""BaudRate"" value=""{baudRate}"" /><add key=""DataBits"" value=""{dataBits}"" />
  <add key=""StopBits"" value=""{stopBits}"" /><add key=""Parity"" value=""{parity}"" />
</appSettings></configuration>");
            ConfigurationManager.RefreshSection("appSettings");
        }

        [Fact]
        public void ReadsTheLineSettingsFromAppSettings()
        {
            WriteSettings("19200", "7", "Two", "Even");
            var settings = new SettingsProvider();

            Assert.Equal(19200, settings.BaudRate);
            Assert.Equal(7, settings.DataBits);
            Assert.Equal(StopBits.Two, settings.StopBits);
            Assert.Equal(Parity.Even, settings.Parity);
        }

        [Fact]
        public void StopBitsAndParityThatDoNotParseKeepTheDefaults()
        {
            // "Several" and "Odd-ish" are not StopBits or Parity names, so the provider is
            // expected to fall back to One and None. The baud rate still parses to 4800.
            WriteSettings("4800", "8", "Several", "Odd-ish");
            var settings = new SettingsProvider();

            Assert.Equal(4800, settings.BaudRate);
            Assert.Equal(StopBits.One, settings.StopBits);
            Assert.Equal(Parity.None, settings.Parity);
        }
    }
}

/*
 * Checks that the settings provider still saves the other values when one of them is null.
 * TempSettingsManager redirects the path and filename to a new temp folder, and the test reads the
 * saved XML back from Settings/<machine name>/<setting>.
 */
using System;
using System.Configuration;
using System.IO;
using System.Xml;
using Xunit;

namespace FenteDex.Framework.Infra.Tests
{
    public class SettingsManagerTests
    {
        class TempSettingsManager : SettingsManager
        {
            public readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            public override string GetAppSettingsPath() { Directory.CreateDirectory(Folder); return Folder; }
            public override string GetAppSettingsFilename() { return "Tests.settings"; }
        }

        [Fact]
        public void Saving_with_a_null_setting_still_writes_the_others()
        {
            var manager = new TempSettingsManager();
            var values = new SettingsPropertyValueCollection();
            // Cred_UserId is null and comes first, so a save that stopped at it would leave
            // Cred_ServerName unwritten.
            foreach (var (name, value) in new[] { ("Cred_UserId", (string)null), ("Cred_ServerName", "127.0.0.1,1433") })
                values.Add(new SettingsPropertyValue(new SettingsProperty(name) { PropertyType = typeof(string), SerializeAs = SettingsSerializeAs.String }) { PropertyValue = value });

            manager.SetPropertyValues(new SettingsContext(), values);

            var saved = new XmlDocument();
            saved.Load(Path.Combine(manager.Folder, "Tests.settings"));
            // The XPath shows that values are stored per machine, under an element named after
            // Environment.MachineName.
            Assert.Equal("127.0.0.1,1433", saved.SelectSingleNode("Settings/" + Environment.MachineName + "/Cred_ServerName").InnerText);
            Directory.Delete(manager.Folder, true);
        }
    }
}

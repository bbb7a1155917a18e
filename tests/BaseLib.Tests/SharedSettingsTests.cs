/*
 * Tests SUS_Settings defaults and a save and reload. Saving writes to the machine's common
 * application data folder, so the test records what was there before and puts it back.
 */
using System;
using System.IO;
using BaseLib.Project_features.ProgramUpdates;
using Xunit;

namespace BaseLib.Tests
{
    public class SharedSettingsTests
    {
        static readonly string CommonData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        [Fact]
        public void NewSettingsTakeFreePortAndDefaultFolder()
        {
            var settings = new SUS_Settings();

            Assert.True(settings.Port >= 50159);
            // The default port is the first free port at or above 50159.
            Assert.Equal(AvailablePortManager.GetFirstFreePort(50159), settings.Port);
            Assert.Equal(Path.Combine(CommonData, "SOLBENIA UPDATES"), settings.UpdateFolder);
        }

        [Fact]
        public void SavedSettingsLoadBack()
        {
            string root = Path.Combine(CommonData, "SOLBENIA"), folder = Path.Combine(root, "Settings");
            string file = Path.Combine(folder, "UserSettingsSUS.xml");
            bool rootExisted = Directory.Exists(root);
            // The existing settings file, if any, is kept so it can be restored.
            byte[] before = File.Exists(file) ? File.ReadAllBytes(file) : null;
            // CreatePublicFolder sets Windows ACLs on a new folder; an existing one is taken as it is.
            Directory.CreateDirectory(folder);
            try
            {
                // Save reports success with true.
                Assert.True(new SUS_Settings { Port = 50321, UpdateFolder = "/srv/updates" }.Save());

                Assert.True(File.Exists(file));
                // GetCurrentSettings reads back the file that Save just wrote.
                var loaded = SUS_Settings.GetCurrentSettings();
                Assert.Equal(50321, loaded.Port);
                Assert.Equal("/srv/updates", loaded.UpdateFolder);
            }
            finally
            {
                // If the test created the root, it is removed; otherwise the earlier file is
                // restored, or the new file is deleted if there was none before.
                if (!rootExisted) Directory.Delete(root, true);
                else if (before != null) File.WriteAllBytes(file, before);
                else File.Delete(file);
            }
        }
    }
}

/*
 * Checks the XML settings files. ControlCenterConfiguration must round-trip its values and report
 * -1 for a missing file, -2 for a foreign root element and -3 for an unwritable path.
 * ControlCenterSettings must save locally, copy the file into Kassenverzeichnis and read the lists
 * back from there. It must also apply default delays on read and follow ChangeFilename. The
 * machine item's uppercase name and the dictionary GetValueOrDefault helper are checked as well.
 */
using System;
using System.IO;
using Xunit;

namespace X3000_ControlCenterCommon.Tests
{
    public class SettingsFileTests
    {
        #region ControlCenterConfiguration

        [Fact]
        public void Configuration_SaveThenRead_GivesValuesBack()
        {
            using (var dir = new TempFolder())
            {
                string file = dir.Path + "\\X3000ControlCenterConfiguration.xml";
                // Values are set on one instance and saved; a second instance on the same file
                // must read them back.
                var saved = new ControlCenterConfiguration(file)
                {
                    KundenNr = 4711,
                    HaendlerName = "Muster GmbH",
                    AutoUpdateDateTime = new DateTime(2026, 12, 24, 3, 0, 0),
                };
                saved.Save();

                var read = new ControlCenterConfiguration(file);
                read.Read();

                // Both Save and Read must report 0.
                Assert.Equal(0, saved.ErrorNumber);
                Assert.Equal(0, read.ErrorNumber);
                Assert.Equal(4711, read.KundenNr);
                Assert.Equal("Muster GmbH", read.HaendlerName);
                Assert.Equal(new DateTime(2026, 12, 24, 3, 0, 0), read.AutoUpdateDateTime);
            }
        }

        [Fact]
        public void Configuration_ErrorNumbers_ForMissingForeignAndUnwritableFile()
        {
            using (var dir = new TempFolder())
            {
                // A file that does not exist gives -1.
                var missing = new ControlCenterConfiguration(dir.Path + "\\fehlt.xml");
                missing.Read();
                Assert.Equal(-1, missing.ErrorNumber);

                // A file whose root element is not the expected one gives -2, even when it holds a
                // matching element.
                File.WriteAllText(dir.Path + "\\fremd.xml", "<Anderes><KundenNr>1</KundenNr></Anderes>");
                var foreign = new ControlCenterConfiguration(dir.Path + "\\fremd.xml");
                foreign.Read();
                Assert.Equal(-2, foreign.ErrorNumber);

                // Saving into a folder that does not exist gives -3.
                var unwritable = new ControlCenterConfiguration(dir.Path + "\\fehlt\\config.xml");
                unwritable.Save();
                Assert.Equal(-3, unwritable.ErrorNumber);
            }
        }
        #endregion

        #region ControlCenterSettings

        [Fact]
        public void Settings_Save_CopiesIntoKassenverzeichnis_AndReadGivesListsBack()
        {
            using (var local = new TempFolder())
            using (var kasse = new TempFolder())
            {
                // The settings file lives in one folder and Kassenverzeichnis is another; Save
                // also writes a copy into Kassenverzeichnis.
                var settings = new ControlCenterSettings(local.Path + "\\X3000ControlCenter.xml")
                {
                    Kassenverzeichnis = kasse.Path,
                    KundenNr = 12,
                    DelayMs = "2500",
                };
                settings.ModulItems.Add(new ModulModel { ModulName = "Kassa 1", ModulTyp = ModulModel.Type.Bondisplay, WsNr = "1" });
                settings.MachineItems.Add(new ComboBoxItem_CheckBox_Text { Name = "pc1", IsChecked = true, Run = true });
                settings.CustomAppItems.Add(new CustomAppDetailsItem { Name = "Sicherung", Type = CustomApplicationType.Service, ServiceName = "backup" });
                settings.Save();
                Assert.Equal(0, settings.ErrorNumber);

                // Reading from Kassenverzeichnis, not from the local file, proves that the copy
                // was written.
                var copy = new ControlCenterSettings(kasse.Path + "\\X3000ControlCenter.xml");
                copy.Read();

                Assert.Equal(0, copy.ErrorNumber);
                // Kassenverzeichnis itself is stored in the file.
                Assert.Equal(kasse.Path, copy.Kassenverzeichnis);
                Assert.Equal(12, copy.KundenNr);
                Assert.Equal("2500", copy.DelayMs);
                var modul = Assert.Single(copy.ModulItems);
                Assert.Equal("Kassa 1", modul.ModulName);
                Assert.Equal(ModulModel.Type.Bondisplay, modul.ModulTyp);
                Assert.Equal("1", modul.WsNr);
                var app = Assert.Single(copy.CustomAppItems);
                Assert.Equal(CustomApplicationType.Service, app.Type);
                Assert.Equal("backup", app.ServiceName);
                // Maschinenliste: IsChecked wird gespeichert, Run ist nur Laufzeitstatus.
                var machine = Assert.Single(copy.MachineItems);
                // The name saved as "pc1" comes back upper-cased by the setter.
                Assert.Equal("PC1", machine.Name);
                Assert.True(machine.IsChecked);
                Assert.False(machine.Run);
            }
        }

        [Fact]
        public void Settings_Save_UnreachableKassenverzeichnis_GivesMinus5AfterWritingLocalFile()
        {
            using (var local = new TempFolder())
            {
                // Kassenverzeichnis is a subfolder that does not exist, so the copy fails.
                var settings = new ControlCenterSettings(local.Path + "\\X3000ControlCenter.xml")
                {
                    Kassenverzeichnis = local.Path + "\\fehlt",
                };
                settings.Save();

                // The error is -5, yet the local file already exists, so the local write happens
                // before the copy.
                Assert.Equal(-5, settings.ErrorNumber);
                Assert.True(File.Exists(local.Path + "\\X3000ControlCenter.xml"));
            }
        }

        [Fact]
        public void Settings_Read_FileWithoutDelays_GivesDefaults()
        {
            using (var local = new TempFolder())
            {
                string file = local.Path + "\\X3000ControlCenter.xml";
                // A minimal file with no delay elements.
                File.WriteAllText(file, "<?xml version=\"1.0\"?><ControlCenterSettings><KundenNr>3</KundenNr></ControlCenterSettings>");
                // The preset delays show that Read replaces missing values with the defaults 10000
                // and 5000 instead of keeping the old ones.
                var settings = new ControlCenterSettings(file) { DelayStartMs = "1", DelayMs = "2" };

                settings.Read();

                Assert.Equal(0, settings.ErrorNumber);
                Assert.Equal(3, settings.KundenNr);
                Assert.Equal("10000", settings.DelayStartMs);
                Assert.Equal("5000", settings.DelayMs);
            }
        }

        [Fact]
        public void Settings_ChangeFilename_RedirectsSaveAndRead()
        {
            using (var local = new TempFolder())
            {
                var settings = new ControlCenterSettings(local.Path + "\\alt.xml") { KundenNr = 7 };
                // The file name is changed before the first Save, so alt.xml is never created.
                settings.ChangeFilename(local.Path + "\\neu.xml");
                settings.Save();
                // KundenNr is reset to 0, so the 7 seen after Read must come from neu.xml.
                settings.KundenNr = 0;
                settings.Read();

                Assert.False(File.Exists(local.Path + "\\alt.xml"));
                Assert.Equal(0, settings.ErrorNumber);
                Assert.Equal(7, settings.KundenNr);
            }
        }
        #endregion

        [Fact]
        public void MachineItem_KeepsNameUpperCase()
        {
            // The setter upper-cases the name.
            var item = new ComboBoxItem_CheckBox_Text { Name = "kasse-1" };

            Assert.Equal("KASSE-1", item.Name);
        }

        [Fact]
        public void DictionaryExtension_GetValueOrDefault_GivesValueOrDefault()
        {
            var werte = new System.Collections.Generic.Dictionary<string, int> { { "Kassa", 1 } };

            // GetValueOrDefault returns the stored value for a present key and the given default,
            // here -1, for a missing one.
            Assert.Equal(1, werte.GetValueOrDefault("Kassa", -1));
            Assert.Equal(-1, werte.GetValueOrDefault("Bondisplay", -1));
        }
    }
}

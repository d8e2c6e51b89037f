/*
 * Checks two behaviours of CustomAppDetailsItem. The first is edit buffering: CancelEdit must
 * restore every settable property captured by BeginEdit, and it does nothing when no edit was
 * begun. The second is validation order: host first, then file, then working folder, with the
 * service name checked only for the Service type, and a message in ValidationMessage for each
 * failure.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace X3000_ControlCenterCommon.Tests
{
    public class CustomAppDetailsItemTests
    {
        /// <summary>
        /// Every settable field depends on suffix or flag, so Filled("1", true) and Filled("2",
        /// false) differ in each field and any field CancelEdit misses is caught.
        /// </summary>
        private static CustomAppDetailsItem Filled(string suffix, bool flag)
        {
            return new CustomAppDetailsItem
            {
                Type = flag ? CustomApplicationType.Service : CustomApplicationType.Application,
                Name = "Name" + suffix,
                FileName = "Datei" + suffix,
                Args = "Args" + suffix,
                WorkingDir = "Verzeichnis" + suffix,
                ServiceName = "Dienst" + suffix,
                IsActive = flag,
                RunAsAdmin = flag,
                WaitForExit = flag,
                HostName = "PC" + suffix,
            };
        }

        [Fact]
        public void CancelEdit_RestoresEveryField_AndDoesNothingBeforeBeginEdit()
        {
            // Without a prior BeginEdit, CancelEdit leaves the current values in place.
            var item = Filled("2", false);
            item.CancelEdit();
            Assert.Equal("Name2", item.Name);

            item = Filled("1", true);
            item.BeginEdit();
            var edited = Filled("2", false);
            // All properties with a public setter are copied, so a settable property added later
            // is covered without changing the test.
            foreach (var p in typeof(CustomAppDetailsItem).GetProperties().Where(p => p.GetSetMethod() != null))
                p.SetValue(item, p.GetValue(edited));

            item.CancelEdit();

            var original = Filled("1", true);
            foreach (var p in typeof(CustomAppDetailsItem).GetProperties().Where(p => p.GetSetMethod() != null))
                Assert.Equal(p.GetValue(original), p.GetValue(item));
        }

        [Fact]
        public void IsValid_ChecksHostFileFolderAndService()
        {
            using (var dir = new TempFolder())
            {
                // An empty host name is the first check that fails.
                var item = new CustomAppDetailsItem { Type = CustomApplicationType.Application };
                Assert.False(item.IsValid);
                Assert.Equal("Es wurde kein Client-PC ausgewählt", item.ValidationMessage);

                // For a host other than this machine, file and folder are not checked, so the item
                // is valid without a file name.
                item.HostName = "ANDERER-PC";
                Assert.True(item.IsValid);

                // The lower-cased machine name must still count as this machine, which brings the
                // file and folder checks into play. The file is checked before the folder.
                item.HostName = Environment.MachineName.ToLower();
                item.FileName = dir.Path + "\\app.exe";
                item.WorkingDir = dir.Path + "\\fehlt";
                Assert.False(item.IsValid);
                Assert.Equal("Die ausgewähle Datei existiert nicht", item.ValidationMessage);

                // Once the file exists, the next failure is the missing working folder.
                File.WriteAllText(item.FileName, "");
                Assert.False(item.IsValid);
                Assert.Equal("Das ausgewähle Verzeichnis existiert nicht", item.ValidationMessage);

                item.WorkingDir = dir.Path;
                Assert.True(item.IsValid);

                item.Type = CustomApplicationType.Service;
                item.ServiceName = "kein-solcher-dienst";
                Assert.False(item.IsValid);
                Assert.Equal("Der ausgewählte Dienst existiert nicht", item.ValidationMessage);

                // The first entry of /etc/init.d is taken as an installed service, because the
                // service list is read from there on this platform.
                item.ServiceName = Path.GetFileName(Directory.GetFiles("/etc/init.d").First());
                Assert.True(item.IsValid);
            }
        }
    }
}

/*
 * Checks how ModulModel derives its program path and its .bew control file names from type,
 * workstation number, machine name and folder contents. It also checks how SetKassenverzeichnis
 * picks the local folder, the share or wkcsetup, and how Start and Stop act on that folder. Start
 * either launches the program on this machine or writes a start file for another machine; Stop
 * writes ENDE into the end file. Launched programs are a copied script whose first line in
 * started.txt reveals the arguments they received. Last come edit buffering and change
 * notification.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

namespace X3000_ControlCenterCommon.Tests
{
    public class ModulModelTests
    {
        /// <summary>
        /// Copies the stand-in from stubs/ to the program path the module starts.
        /// </summary>
        private static void InstallProgram(string file)
        {
            // Copies Kassenprogramm.sh from the test output folder under the program name Start
            // looks for, such as Kassa.exe. File.Copy throws if that file already exists.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Kassenprogramm.sh"), file);
        }

        /// <summary>
        /// The line the stand-in wrote into started.txt of the given folder.
        /// </summary>
        private static string StartedWith(string folder)
        {
            // The launched process runs on its own, so the loop polls up to 100 times at 100 ms,
            // about ten seconds, until the file exists and is not empty. If the file never
            // appears, ReadAllText then throws.
            string file = folder + "\\started.txt";
            for (int i = 0; i < 100 && (!File.Exists(file) || new FileInfo(file).Length == 0); i++)
                Thread.Sleep(100);
            return File.ReadAllText(file).TrimEnd('\n');
        }

        #region Pfad und Dateinamen

        [Fact]
        public void Pfad_IsX3000ExeWhereItStands_ElseKassaExe()
        {
            using (var dir = new TempFolder())
            {
                // With no X3000.exe anywhere in the folder, the path falls back to Kassa.exe.
                var modul = new ModulModel { ModulTyp = ModulModel.Type.Kassa, Kassenverzeichnis = dir.Path };
                Assert.Equal(dir.Path + "\\Kassa.exe", modul.Pfad);

                // With X3000.exe only in wkcsetup, the expected path is still the folder's own
                // X3000.exe. The folder is assigned again so the path is worked out after the file
                // exists.
                Directory.CreateDirectory(dir.Path + "\\wkcsetup");
                File.WriteAllText(dir.Path + "\\wkcsetup\\X3000.exe", "");
                modul.Kassenverzeichnis = dir.Path;
                Assert.Equal(dir.Path + "\\X3000.exe", modul.Pfad);
            }
        }

        /// <summary>
        /// With WsNr 5 and machine PC7: most types put the number into both names, MobileInterfaces
        /// uses a fixed end file and the machine name, and X3000Interfaces uses 998 or 'interfaces'
        /// depending on whether X3000.exe is present.
        /// </summary>
        [Theory]
        [InlineData(ModulModel.Type.Kassa, false, "end5.bew", "PRSTART5.BEW")]
        [InlineData(ModulModel.Type.Bondisplay, false, "end5.bew", "prstartkdisp5.BEW")]
        [InlineData(ModulModel.Type.X3000Bondisplay, false, "end5.bew", "prstartbondisplay5.BEW")]
        [InlineData(ModulModel.Type.Kundendisplay, false, "end5.bew", "prstartkundendisplay5.BEW")]
        [InlineData(ModulModel.Type.MobileInterfaces, false, "endMI.bew", "prmobileinterfaces_PC7.BEW")]
        [InlineData(ModulModel.Type.X3000Interfaces, false, "end998.bew", "PRSTART998.BEW")]
        [InlineData(ModulModel.Type.X3000Interfaces, true, "endinterfaces.bew", "PRSTARTinterfaces.BEW")]
        public void ControlFileNames_DependOnType(ModulModel.Type typ, bool mitX3000, string endFile, string prstartFile)
        {
            using (var dir = new TempFolder())
            {
                // The presence of X3000.exe changes only the X3000Interfaces names in this table.
                if (mitX3000)
                    File.WriteAllText(dir.Path + "\\X3000.exe", "");
                var modul = new ModulModel { ModulTyp = typ, WsNr = "5", MachineName = "PC7", Kassenverzeichnis = dir.Path };

                Assert.Equal(endFile, modul.getENDFilename());
                Assert.Equal(prstartFile, modul.GetPRSTARTFilename());
            }
        }

        [Fact]
        public void SetKassenverzeichnis_ChoosesFolderByMachineAndOfflineMode()
        {
            // Both roots are plain paths; subfolders are appended with a backslash.
            string lokal = "/kassa", freigabe = "/freigabe";
            var dieser = new ModulModel { ModulTyp = ModulModel.Type.Kassa, MachineName = Environment.MachineName.ToLower() };
            var ohneName = new ModulModel { ModulTyp = ModulModel.Type.Kassa };
            var anderer = new ModulModel { ModulTyp = ModulModel.Type.Kassa, MachineName = "ANDERER-PC" };
            var interfaces = new ModulModel { ModulTyp = ModulModel.Type.X3000Interfaces };

            // In offline mode a Kassa module moves to lokal\wkcsetup, and Args becomes a leading
            // space plus that folder.
            dieser.SetKassenverzeichnis(true, false, lokal, freigabe);
            Assert.Equal(lokal + "\\wkcsetup", dieser.Kassenverzeichnis);
            Assert.Equal(" " + lokal + "\\wkcsetup", dieser.Args);

            // X3000Interfaces stays in the root in offline mode and gets empty Args.
            interfaces.SetKassenverzeichnis(true, false, lokal, freigabe);
            Assert.Equal(lokal, interfaces.Kassenverzeichnis);
            Assert.Equal(string.Empty, interfaces.Args);

            // Online, this machine and an unnamed module get the local folder and another machine
            // gets the share. Args set by the offline call above is cleared again.
            dieser.SetKassenverzeichnis(false, false, lokal, freigabe);
            ohneName.SetKassenverzeichnis(false, false, lokal, freigabe);
            anderer.SetKassenverzeichnis(false, false, lokal, freigabe);
            Assert.Equal(lokal, dieser.Kassenverzeichnis);
            Assert.Equal(string.Empty, dieser.Args);
            Assert.Equal(lokal, ohneName.Kassenverzeichnis);
            Assert.Equal(freigabe, anderer.Kassenverzeichnis);
        }
        #endregion

        #region Start und Stop

        [Fact]
        public void Stop_WritesEndeIntoEndFile()
        {
            using (var dir = new TempFolder())
            {
                var modul = new ModulModel { ModulTyp = ModulModel.Type.Kassa, WsNr = "5" };

                // Stop needs no process: it writes ENDE, without a newline, into end{WsNr}.bew in
                // the given folder.
                modul.Stop(dir.Path);

                Assert.Equal("ENDE", File.ReadAllText(dir.Path + "\\end5.bew"));
            }
        }

        [Fact]
        public void StartAndStop_EmptyOrMissingFolder_ThrowDirectoryNotFound()
        {
            // A fresh GUID name under the temp path that is never created.
            string fehlt = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var modul = new ModulModel { ModulTyp = ModulModel.Type.Kassa, WsNr = "5" };

            // Empty, null and non-existent folders all give DirectoryNotFoundException, from Start
            // as well as Stop.
            Assert.Throws<DirectoryNotFoundException>(() => modul.Start(string.Empty));
            Assert.Throws<DirectoryNotFoundException>(() => modul.Start(fehlt));
            Assert.Throws<DirectoryNotFoundException>(() => modul.Stop(null));
            Assert.Throws<DirectoryNotFoundException>(() => modul.Stop(fehlt));
        }

        [Fact]
        public void Start_ForAnotherMachine_WritesStartFileWithType()
        {
            using (var dir = new TempFolder())
            {
                // The module belongs to another machine, so Start writes the type name into
                // start{WsNr}.bew in the share instead of launching anything.
                var modul = new ModulModel { ModulTyp = ModulModel.Type.Bondisplay, WsNr = "3", MachineName = "ANDERER-PC" };
                modul.SetKassenverzeichnis(false, false, "/kassa", dir.Path);

                modul.Start(modul.Kassenverzeichnis);

                Assert.Equal("Bondisplay", File.ReadAllText(dir.Path + "\\start3.bew"));
            }
        }

        /// <summary>
        /// When the program is X3000.exe, the mode flag -b or -i comes before the WsNr. When the
        /// program is the separate X3000Bondisplay.exe, only the WsNr is passed.
        /// </summary>
        [Theory]
        [InlineData(ModulModel.Type.X3000Bondisplay, "X3000.exe", "-b 7")]
        [InlineData(ModulModel.Type.X3000Interfaces, "X3000.exe", "-i 7")]
        [InlineData(ModulModel.Type.X3000Bondisplay, "X3000Bondisplay.exe", "7")]
        public void Start_OnThisMachine_StartsProgramWithModeAndWsNr(ModulModel.Type typ, string programm, string erwartet)
        {
            using (var dir = new TempFolder())
            {
                InstallProgram(dir.Path + "\\" + programm);
                // The machine name is left unchanged here, unlike the lower-cased name in the
                // folder test.
                var modul = new ModulModel { ModulTyp = typ, WsNr = "7", MachineName = Environment.MachineName };
                modul.SetKassenverzeichnis(false, false, dir.Path, "/freigabe");

                modul.Start(modul.Kassenverzeichnis);

                Assert.Equal(erwartet, StartedWith(dir.Path));
            }
        }

        [Fact]
        public void Start_Offline_StartsInWkcsetupWithFolderArgument()
        {
            using (var dir = new TempFolder())
            {
                Directory.CreateDirectory(dir.Path + "\\wkcsetup");
                InstallProgram(dir.Path + "\\wkcsetup\\Kassa.exe");
                var modul = new ModulModel { ModulTyp = ModulModel.Type.Kassa, WsNr = "7" };
                // Offline mode points the folder to wkcsetup, where the program was copied.
                modul.SetKassenverzeichnis(true, false, dir.Path, "/freigabe");

                modul.Start(modul.Kassenverzeichnis);

                // Mono drops the backslash when it splits the argument line, so the folder is
                // checked through Args.
                Assert.StartsWith("7 ", StartedWith(dir.Path + "\\wkcsetup"));
                Assert.Equal(" " + dir.Path + "\\wkcsetup", modul.Args);
            }
        }

        [Fact]
        public void Start_MobileInterfaces_DeletesEndFileAndRunsInItsFolder()
        {
            using (var dir = new TempFolder())
            {
                // MobileInterfaces runs mobileinterfaces.exe from its own subfolder, with only the
                // WsNr as argument.
                Directory.CreateDirectory(dir.Path + "\\mobileinterfaces");
                InstallProgram(dir.Path + "\\mobileinterfaces\\mobileinterfaces.exe");
                var modul = new ModulModel { ModulTyp = ModulModel.Type.MobileInterfaces, WsNr = "7" };
                modul.SetKassenverzeichnis(false, false, dir.Path, "/freigabe");
                // Stop first creates endMI.bew, so the test can show that Start removes it.
                modul.Stop(modul.Kassenverzeichnis);

                modul.Start(modul.Kassenverzeichnis);

                Assert.False(File.Exists(dir.Path + "\\endMI.bew"));
                Assert.Equal("7", StartedWith(dir.Path + "\\mobileinterfaces"));
            }
        }
        #endregion

        #region Bearbeiten

        [Fact]
        public void CancelEdit_RestoresMachineAndModulName()
        {
            // Only these two fields are edited and checked here.
            var modul = new ModulModel { MachineName = "PC1", ModulName = "Kassa 1" };
            modul.BeginEdit();
            modul.MachineName = "PC2";
            modul.ModulName = "Kassa 2";

            modul.CancelEdit();

            Assert.Equal("PC1", modul.MachineName);
            Assert.Equal("Kassa 1", modul.ModulName);
        }

        [Fact]
        public void Setter_RaisesPropertyChangedOnlyForNewValue()
        {
            var modul = new ModulModel();
            var names = new List<string>();
            modul.PropertyChanged += (s, e) => names.Add(e.PropertyName);

            // The second assignment of the same value raises no event, so exactly one name is
            // recorded.
            modul.WsNr = "5";
            modul.WsNr = "5";

            Assert.Equal(new[] { "WsNr" }, names);
        }
        #endregion
    }
}

/*
 * Describes one startable program module and controls it through files in a shared directory. The
 * program path (Pfad) is rebuilt from the module type and the directory whenever either one
 * changes. Several methods first check whether X3000.exe exists in the directory or its wkcsetup
 * subfolder; if it does, they use that single executable with type-specific flags and marker names
 * instead of separate programs. Start either launches the process directly, when the module's
 * machine name is empty or matches this computer, or writes a start file for the other machine.
 * Stop always writes an end file. SetKassenverzeichnis should run before Start, because Start
 * builds its path from the stored directory.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;

namespace X3000_ControlCenterCommon
{
    /// <summary>
    /// Each property setter except Kassenverzeichnis raises a change notification only when the
    /// value really differs.
    /// </summary>
    public class ModulModel : MVVMBase, IEditableObject
    {
        /// <summary>
        /// Numbers are explicit and 11 and 12 are skipped. Unbekannt hits the default branch of
        /// every switch below, so it gets an empty program path, end{WsNr}.bew and
        /// PRSTART{WsNr}.BEW.
        /// </summary>
        public enum Type
        {
            Bueroplatz = 0,
            Kassa = 1,
            OrdermanSOL = 2,
            Unbekannt = 3,
            MobileKasse = 4,
            LiveMonitor = 5,
            SmartphoneRDP = 6,
            MobileReports = 7,
            Tablet = 8,
            Bondisplay = 9,
            Kundendisplay = 10,
            MobileInterfaces = 13,
            Transfer = 14,
            OrdermanMAX = 15,
            X3000Bondisplay = 16,
            X3000Interfaces = 17,
        }

        #region Properties

        /// <summary>
        /// Shallow snapshot taken by BeginEdit. It is read back by CancelEdit and is null until
        /// BeginEdit has run.
        /// </summary>
        private ModulModel backup;

        /// <summary>
        /// Only used when Start launches the process locally.
        /// </summary>
        public bool RunAsAdmin { get; set; }

        private string _machineName;
        public string MachineName
        {
            get { return _machineName; }
            set
            {
                if (_machineName != value)
                {
                    _machineName = value;
                    OnPropertyChanged("MachineName");
                }
            }
        }

        private Type _modulTyp;
        public Type ModulTyp
        {
            get { return _modulTyp; }
            set
            {
                if (_modulTyp != value)
                {
                    _modulTyp = value;
                    // Uses whatever directory is stored at this moment, so Pfad ends up correct
                    // whichever of type and directory is set last.
                    Pfad = _kassenverzeichnis + getItemPath();
                    OnPropertyChanged("ModulTyp");
                }
            }
        }

        private string _modulName;
        public string ModulName
        {
            get { return _modulName; }
            set
            {
                if (_modulName != value)
                {
                    _modulName = value;
                    OnPropertyChanged("ModulName");
                }
            }
        }

        private string _wsnr;
        public string WsNr
        {
            get { return _wsnr; }
            set
            {
                if (_wsnr != value)
                {
                    _wsnr = value;
                    OnPropertyChanged("WsNr");
                }
            }
        }

        private string _pfad;
        /// <summary>
        /// Excluded from XML serialisation because it is always derived from type and directory.
        /// </summary>
        [XmlIgnore]
        public string Pfad
        {
            get { return _pfad; }
            private set
            {
                if (_pfad != value)
                {
                    _pfad = value;
                    OnPropertyChanged("Pfad");
                }
            }
        }

        private string _kassenverzeichnis;
        public string Kassenverzeichnis
        {
            get { return _kassenverzeichnis; }
            set 
            { 
                // There is no equality check here, so even assigning the same directory repeats
                // the file probes in getItemPath and raises a notification.
                _kassenverzeichnis = value;
                Pfad = _kassenverzeichnis + getItemPath();
                OnPropertyChanged("Kassenverzeichnis");
            }
        }

        private string _args;
        public string Args
        {
            get { return _args; }
            set
            {
                if (_args != value)
                {
                    _args = value;
                    OnPropertyChanged("Args");
                }
            }
        }

        private int _sort;
        public int Sort
        {
            get { return _sort; }
            set
            {
                if (_sort != value)
                {
                    _sort = value;
                    OnPropertyChanged("Sort");
                }
            }
        }

        private bool _run;
        /// <summary>
        /// Runtime-only state, excluded from XML serialisation like Visible.
        /// </summary>
        [XmlIgnore]
        public bool Run
        {
            get { return _run; }
            set
            {
                if (_run != value)
                {
                    _run = value;
                    OnPropertyChanged("Run");
                }
            }
        }

        private bool _visible;
        [XmlIgnore]
        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    OnPropertyChanged("Visible");
                }
            }
        }
        #endregion

        #region Functions

        // Gibt den Namen des Programms zurück
        private string getItemPath()
        {
            // Returns the part of the program path that follows the directory. Example: with
            // directory D:\Kasse and type Kassa, the result is \X3000.exe if D:\Kasse\X3000.exe or
            // D:\Kasse\wkcsetup\X3000.exe exists, and \Kassa.exe otherwise.
            switch (_modulTyp)
            {
                case Type.Bueroplatz:
                case Type.Kassa:
                case Type.OrdermanSOL:
                case Type.MobileKasse:
                case Type.LiveMonitor:
                case Type.SmartphoneRDP:
                case Type.MobileReports:
                case Type.Tablet:
                case Type.OrdermanMAX:
                    if (File.Exists(_kassenverzeichnis + "\\X3000.exe") || File.Exists(_kassenverzeichnis + "\\wkcsetup\\X3000.exe"))
                        return "\\X3000.exe";
                    else
                        return "\\Kassa.exe";
                case Type.Bondisplay:
                    return "\\KDisp.exe";
                case Type.X3000Bondisplay:
                    if (File.Exists(_kassenverzeichnis + "\\X3000.exe") || File.Exists(_kassenverzeichnis + "\\wkcsetup\\X3000.exe"))
                        return "\\X3000.exe";
                    else
                        return "\\X3000Bondisplay.exe";
                case Type.Transfer:
                    return "\\Transfer.exe";
                case Type.Kundendisplay:
                    return "\\Kundendisplay.exe";
                case Type.MobileInterfaces:
                    return "\\mobileinterfaces\\mobileinterfaces.exe";
                case Type.X3000Interfaces:
                    if (File.Exists(_kassenverzeichnis + "\\X3000.exe") || File.Exists(_kassenverzeichnis + "\\wkcsetup\\X3000.exe"))
                        return "\\X3000.exe";
                    else
                        return "\\interfaces\\X3000Interfaces.exe";
                default:
                    return "";
            }
        }

        private string getWorkingDirectory()
        {
            // The result is appended to the directory passed to Start, for example
            // D:\Kasse\mobileinterfaces for MobileInterfaces. An empty result means the directory
            // itself.
            switch (_modulTyp)
            {
                case Type.MobileInterfaces:
                    return "\\mobileinterfaces";
                case Type.X3000Interfaces:
                    if (File.Exists(_kassenverzeichnis + "\\X3000.exe") || File.Exists(_kassenverzeichnis + "\\wkcsetup\\X3000.exe"))
                        return string.Empty;
                    else
                        return "\\interfaces";
                default:
                    return String.Empty;
            }
        }

        public string getENDFilename()
        {
            // Name of the marker file that Stop writes. Example: WsNr "3" of a Kassa module gives
            // end3.bew. X3000Interfaces uses a fixed name that depends on whether X3000.exe is
            // present.
            switch (_modulTyp)
            {
                case Type.MobileInterfaces:
                    return "endMI.bew";
                case Type.X3000Interfaces:
                    if (File.Exists(_kassenverzeichnis + "\\X3000.exe") || File.Exists(_kassenverzeichnis + "\\wkcsetup\\X3000.exe"))
                        return "endinterfaces.bew";
                    else
                        return "end998.bew";
                default:
                    return "end" + _wsnr + ".bew";
            }
        }

        public string GetPRSTARTFilename()
        {
            // Same pattern for the PRSTART file name. Example: a Bondisplay with WsNr "3" gives
            // prstartkdisp3.BEW. MobileInterfaces is keyed by machine name instead of WsNr.
            switch (_modulTyp)
            {
                case Type.MobileInterfaces:
                    return "prmobileinterfaces_" + _machineName + ".BEW";
                case Type.Bondisplay:
                    return "prstartkdisp" + _wsnr + ".BEW";
                case Type.X3000Bondisplay:
                    return "prstartbondisplay" + _wsnr + ".BEW";
                case Type.Kundendisplay:
                    return "prstartkundendisplay" + _wsnr + ".BEW";
                case Type.X3000Interfaces:
                    if (File.Exists(_kassenverzeichnis + "\\X3000.exe") || File.Exists(_kassenverzeichnis + "\\wkcsetup\\X3000.exe"))
                        return "PRSTARTinterfaces.BEW";
                    else
                        return "PRSTART998.BEW";
                default:
                    return "PRSTART" + _wsnr + ".BEW";
            }
        }

        public void Stop(string kassenverzeichnis)
        {
            // An empty or unreachable directory is rejected before any file is written.
            if(String.IsNullOrEmpty(kassenverzeichnis) == true)
                throw new DirectoryNotFoundException("Kassenverzeichnis ist leer");

            if(Directory.Exists(kassenverzeichnis) == false)
                throw new DirectoryNotFoundException("Kassenverzeichnis kann nicht erreicht werden, Pfad: " + kassenverzeichnis);

            string endFname = kassenverzeichnis + "\\" + getENDFilename();
            try
            {
                // Overwrites any existing end file with the text ENDE.
                File.WriteAllText(endFname, "ENDE");
            }
            catch(Exception e)
            {
                throw e;
            }
        }

        public void Start(string kassenverzeichnis)
        {
            if (String.IsNullOrEmpty(kassenverzeichnis) == true)
                throw new DirectoryNotFoundException("Kassenverzeichnis ist leer");

            if (Directory.Exists(kassenverzeichnis) == false)
                throw new DirectoryNotFoundException("Kassenverzeichnis kann nicht erreicht werden, Pfad: " + kassenverzeichnis);

            // Pfad is rebuilt from the stored Kassenverzeichnis, not from the argument. The
            // argument is only used for the checks above, the X3000.exe probe and the working
            // directory.
            Pfad = _kassenverzeichnis + getItemPath();

            // Removes the endMI.bew marker that Stop writes for this type, so one left over from
            // an earlier Stop is not still in place at start. A failed delete is rethrown as a
            // plain Exception with a fixed message.
            if (_modulTyp == Type.MobileInterfaces && File.Exists(kassenverzeichnis + "\\endMI.bew"))
            {
                try
                {
                    File.Delete(kassenverzeichnis + "\\endMI.bew");
                }
                catch
                {
                    throw new Exception("endMI.bew kann nicht gelöscht werden");
                }
            }

            // The machine name is compared case-insensitively, and an empty name counts as this
            // computer.
            if (String.IsNullOrEmpty(_machineName) || _machineName.ToUpper() == Environment.MachineName.ToUpper())
            {
                // Programm direkt starten, sofern es sich um die lokale Instanz des Control Centers handelt
                Process proc = new Process();
                proc.StartInfo.FileName = _pfad;

                string args = String.Empty;
                // The flags are added only when the combined X3000.exe exists. The separate
                // executables get no flag.
                if (File.Exists(kassenverzeichnis + "\\X3000.exe") || File.Exists(kassenverzeichnis + "\\wkcsetup\\X3000.exe"))
                {
                    switch (_modulTyp)
                    {
                        case Type.X3000Bondisplay:
                            args += "-b ";
                            break;
                        case Type.X3000Interfaces:
                            args += "-i ";
                            break;
                    }
                }

                // Example: an X3000Bondisplay with WsNr "3" and Args " D:\Kasse\wkcsetup" starts
                // with "-b 3 D:\Kasse\wkcsetup". The leading space in Args, set by
                // SetKassenverzeichnis, separates it from WsNr.
                proc.StartInfo.Arguments = args + _wsnr + _args;
                proc.StartInfo.WorkingDirectory = kassenverzeichnis + getWorkingDirectory();
                // Elevation is asked for unless a runasinvoker.#00 marker file sits in the working
                // directory.
                if (RunAsAdmin && !File.Exists(proc.StartInfo.WorkingDirectory + "\\runasinvoker.#00"))
                {
                    proc.StartInfo.Verb = "runas"; // Programm als administrator starten
                }
                try
                {
                    proc.Start();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                // Programm per Bewegungsdatei starten, sofern es sich um eine Instanz Clientseitig handelt
                String startFname = kassenverzeichnis + "\\start" + _wsnr + ".bew";

                try
                {
                    // For a remote machine nothing is launched here. The start{WsNr}.bew file in
                    // the shared directory receives the enum name, for example "Kassa", and any
                    // existing file is overwritten.
                    File.WriteAllText(startFname, _modulTyp.ToString());
                }
                catch(Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Picks the local directory for this machine (empty name or case-insensitive match) and
        /// the share for others. In offline mode it redirects to a wkcsetup folder or C:\WKCKASSE
        /// and passes that folder as the program argument. Each assignment to Kassenverzeichnis
        /// recomputes Pfad.
        /// </summary>
        public void SetKassenverzeichnis(bool isOffline, bool isClientOffline, String kassenverzeichnis, String freigabeverzeichnis)
        {            
            // Cleared first so that online mode always ends with no extra arguments.
            Args = string.Empty;

            if (String.IsNullOrEmpty(_machineName) || _machineName.ToLower() == System.Environment.MachineName.ToLower())
            {
                Kassenverzeichnis = kassenverzeichnis;
            }
            else
            {
                Kassenverzeichnis = freigabeverzeichnis;
            }
             
            if (isOffline == true)
            { 
                String Wsetup;
                // Built from the directory chosen just above. C:\WKCKASSE is used only for a
                // remote module whose client is also offline.
                if (String.IsNullOrEmpty(_machineName) || _machineName.ToLower() == System.Environment.MachineName.ToLower() || isClientOffline == false)
                    Wsetup = Kassenverzeichnis + "\\wkcsetup";
                else
                    Wsetup = @"C:\WKCKASSE";

                // Interface types keep the online directory. Every other type is moved to the
                // setup folder.
                switch (_modulTyp)
                {
                    case Type.MobileInterfaces:
                    case Type.X3000Interfaces:
                        Args = string.Empty;
                        break;
                    case Type.Bondisplay:
                    case Type.X3000Bondisplay:
                        // Bondisplay hat keine Registry
                        Kassenverzeichnis = Wsetup;
                            Args = String.Empty;
                        break;
                    case Type.Transfer:
                    case Type.OrdermanMAX:
                        Kassenverzeichnis = Wsetup;
                        Args = " " + Kassenverzeichnis;
                        break;
                    default:
                        // andere Module
                        Kassenverzeichnis = Wsetup;
                        // Example: local, offline, directory D:\Kasse gives Kassenverzeichnis
                        // D:\Kasse\wkcsetup and Args " D:\Kasse\wkcsetup".
                        Args = " " + Kassenverzeichnis;
                        break;
                }
            }
        }
        #endregion

        #region IEditableObject
        public void BeginEdit()
        {
            // MemberwiseClone copies field values, so the snapshot shares any referenced objects
            // with this instance.
            this.backup = this.MemberwiseClone() as ModulModel;
        }

        public void CancelEdit()
        {
            // Restores only MachineName and ModulName from the snapshot. If BeginEdit was never
            // called, backup is null and this line throws.
            MachineName = backup.MachineName;
            ModulName = backup.ModulName;
        }

        public void EndEdit()
        {
        }
        #endregion
    }
}

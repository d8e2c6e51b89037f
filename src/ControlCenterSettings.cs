/*
 * Holds the control-center settings for one file path, persists them as XML and mirrors each saved
 * file into the Kassenverzeichnis directory as X3000ControlCenter.xml. Save first writes the local
 * file and only then copies it, so a failed write stops before any copy. Read deserializes a fresh
 * instance and copies every property back, keeping the existing lists when the file has none.
 * Results go to ErrorNumber and ErrorMessage instead of exceptions: 0 success, -1 missing file, -2
 * failed read, -3 failed write, -4 failed copy, -5 unreachable Kassenverzeichnis.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace X3000_ControlCenterCommon
{
    /// <summary>
    /// Holds settings that are relevant for the update
    /// </summary>
    public class ControlCenterSettings
    {
        #region Properties

        /// <summary>
        /// Not part of the XML; ChangeFilename is the only way to change it after construction.
        /// </summary>
        private string _filepath;

        //mehrere Kassen pro Minute erhöhen dass auf den Server zugegriffen wird dabei wird n^2 aplikationszeit ungefähr benötigt
        public string DelayStartMs { get; set; } = "10000";
        /// <summary>
        /// Both delays are strings, not numbers. The initializers also run on the deserializer's
        /// private constructor, so a file lacking these elements still yields "10000" and "5000"
        /// after Read.
        /// </summary>
        public string DelayMs { get; set; } = "5000";
     

        //xml deserializing need emtpy constructor
        private ControlCenterSettings() { }

        /// <summary>
        /// Starts with empty lists and an empty Lizenzname, so a new instance can be saved or bound
        /// before any Read.
        /// </summary>
        public ControlCenterSettings(string filename)
        {
            MachineItems = new List<ComboBoxItem_CheckBox_Text>();
            ModulItems = new List<ModulModel>();
            CustomAppItems = new List<CustomAppDetailsItem>();
            Lizenzname = String.Empty;
            _filepath = filename;
        }

        /// <summary>
        /// Path of Cash Verzeichnis
        /// </summary>
        public string Kassenverzeichnis { get; set; }

        /// <summary>
        /// publicly shared client ini for all
        /// </summary>
        public string Freigabeverzeichnis { get; set; }

        public string Lizenzname { get; set; }

        public DateTime? TAUhrzeit { get; set; }

        public bool SyncWithPELRIVEXPortal { get; set; }

        public string X3000ServiceName { get; set; }

        public bool WKCSetup { get; set; }

        public bool Fullscreen { get; set; }

        public int KundenNr { get; set; }

        public int ZeilenNr { get; set; }

        public bool IsMainDirectory { get; set; }

        /// <summary>
        /// Path to Parent PRSTART
        /// </summary>
        public string PRSTARTDirectory { get; set; }

        public List<ComboBoxItem_CheckBox_Text> MachineItems { get; set; }

        public List<ModulModel> ModulItems { get; set; }

        public List<CustomAppDetailsItem> CustomAppItems { get; set; }

        [XmlIgnore]
        public int ErrorNumber { get; set; }

        [XmlIgnore]
        public string ErrorMessage { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Example: the write succeeds but Kassenverzeichnis is null or missing, so ErrorNumber
        /// ends at -5 even though the local file was written.
        /// </summary>
        public void Save()
        {
            try
            {

                using (var fs = new FileStream(_filepath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    var writer = new XmlSerializer(typeof(ControlCenterSettings));
                    writer.Serialize(fs, this);
                }
            }
            catch (Exception ex)
            {

                ErrorNumber = -3;
                ErrorMessage = ex.Message;
                return;
            }



            if (Directory.Exists(Kassenverzeichnis))
            {
                try
                {
                    //kopiere die Datei in den Shareordner
                    File.Copy(_filepath, Kassenverzeichnis + "\\X3000ControlCenter.xml", true);


                    // 0 is reported only after both the local write and the copy succeeded; the
                    // copy overwrites an existing file.
                    ErrorNumber = 0;
                }
                catch (Exception ex)
                {
                    ErrorNumber = -4;
                    ErrorMessage = ex.Message;
                }
            }
            else
            {
                ErrorNumber = -5;
                ErrorMessage = "Kassenverzeichnis nicht erreichbar | Path: " + Kassenverzeichnis;
                return;
            }

        }

        /// <summary>
        /// A missing file sets -1 and leaves every property untouched; an exception from
        /// Deserialize likewise happens before anything is copied.
        /// </summary>
        public void Read()
        {
            if (File.Exists(_filepath))
            {
                try
                {

                    using (var fs = new FileStream(_filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        var reader = new XmlSerializer(typeof(ControlCenterSettings));
                        var res = reader.Deserialize(fs) as ControlCenterSettings;


                        Kassenverzeichnis = res.Kassenverzeichnis;
                        Freigabeverzeichnis = res.Freigabeverzeichnis;
                        Lizenzname = res.Lizenzname;
                        TAUhrzeit = res.TAUhrzeit;
                        SyncWithPELRIVEXPortal = res.SyncWithPELRIVEXPortal;
                        X3000ServiceName = res.X3000ServiceName;
                        WKCSetup = res.WKCSetup;
                        DelayStartMs = res.DelayStartMs;
                        DelayMs = res.DelayMs;
                        Fullscreen = res.Fullscreen;

                        // XmlSerializer leaves a list null when its element is absent, and this
                        // check then keeps the current list instead of null.
                        if (res.MachineItems != null)
                        {
                            MachineItems = res.MachineItems;
                        }

                        if (res.ModulItems != null)
                        {
                            ModulItems = res.ModulItems;
                        }

                        if (res.CustomAppItems != null)
                        {
                            CustomAppItems = res.CustomAppItems;
                        }

                        KundenNr = res.KundenNr;
                        ZeilenNr = res.ZeilenNr;
                        IsMainDirectory = res.IsMainDirectory;
                        PRSTARTDirectory = res.PRSTARTDirectory;

                    }

                    ErrorNumber = 0;

                }
                catch (Exception ex)
                {
                    ErrorNumber = -2;
                    ErrorMessage = ex.Message;
                }
            }
            else
            {
                ErrorNumber = -1;
                ErrorMessage = "Datei ist nicht vorhanden | Path: " + _filepath;
                return;
            }
        }

        /// <summary>
        /// Only repoints the path; nothing is read or written until Save or Read is called.
        /// </summary>
        public void ChangeFilename(string filename)
        {
            _filepath = filename;
        }
        #endregion
    }
}

/*
 * Keeps one set of configuration values tied to a file path and moves them to and from XML with
 * XmlSerializer. Save writes the whole object over the file. Read deserializes a fresh instance
 * and copies each property back onto this one, so the path held here stays put. Neither method
 * throws: both report through ErrorNumber and ErrorMessage, where 0 is success, -1 a missing file,
 * -2 a failed read and -3 a failed write.
 */
using System.Xml.Serialization;
using System.IO;
using System;

namespace X3000_ControlCenterCommon
{

    /// <summary>
    /// Holds settings that are relevant for the update
    /// </summary>
    public class ControlCenterConfiguration
    {
        #region Properties

        /// <summary>
        /// Not serialized, since XmlSerializer only writes public members; set once by the
        /// constructor and used by both Save and Read.
        /// </summary>
        private string _filepath;

        //xml deserializing need emtpy constructor
        private ControlCenterConfiguration() { }

        public ControlCenterConfiguration(string filename)
        {
            _filepath = filename;
        }

        public int KundenNr { get; set; }

        public string WsNr { get; set; }

        public bool UnlockOnStartUp { get; set; }

        public string LockingPassword { get; set; }

        public bool Fullscreen { get; set; }

        /// <summary>
        /// Holds the current Program update date
        /// </summary>
        public DateTime? AutoUpdateDateTime { get; set; }

        public string AutoUpdateVersion { get; set; }

        public string HaendlerName { get; set; }

        public string HaendlerAdresse { get; set; }

        public string HaendlerTelefon { get; set; }

        public string HaendlerEmail { get; set; }

        public string UpdateEmails { get; set; }

        public string HaendlerUrl { get; set; }


        /// <summary>
        /// Runtime status only, excluded from the XML; ErrorMessage is not cleared on success, so
        /// check ErrorNumber first.
        /// </summary>
        [XmlIgnore]
        public int ErrorNumber { get; set; }

        [XmlIgnore]
        public string ErrorMessage { get; set; }
        #endregion

        #region Methods

        public void Save()
        {
            try
            {


                // FileMode.Create truncates an existing file, and FileShare.None keeps other
                // openers out while the XML is written.
                using (var fs = new FileStream(_filepath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    var writer = new XmlSerializer(typeof(ControlCenterConfiguration));
                    writer.Serialize(fs, this);
                }
                ErrorNumber = 0;
            }
            catch (Exception ex)
            {
                ErrorNumber = -3;
                ErrorMessage = ex.Message;
            }
        }

        public void Read()
        {
            if (File.Exists(_filepath))
            {
                try
                {

                    // ReadWrite sharing lets the file be read even while another handle has it
                    // open for writing.
                    using (var fs = new FileStream(_filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        var reader = new XmlSerializer(typeof(ControlCenterConfiguration));
                        var res = reader.Deserialize(fs) as ControlCenterConfiguration;


                        // Values are copied one by one because the deserializer returns a new
                        // object; ErrorNumber and ErrorMessage are not among them.
                        KundenNr = res.KundenNr;
                        WsNr = res.WsNr;
                        UnlockOnStartUp = res.UnlockOnStartUp;
                        LockingPassword = res.LockingPassword;
                        Fullscreen = res.Fullscreen;
                        AutoUpdateDateTime = res.AutoUpdateDateTime;
                        AutoUpdateVersion = res.AutoUpdateVersion;
                        HaendlerName = res.HaendlerName;
                        HaendlerAdresse = res.HaendlerAdresse;
                        HaendlerTelefon = res.HaendlerTelefon;
                        HaendlerEmail = res.HaendlerEmail;
                        UpdateEmails = res.UpdateEmails;
                        HaendlerUrl = res.HaendlerUrl;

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
        #endregion


    }

}

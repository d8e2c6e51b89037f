using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;


namespace X3000_ControlCenterCommon
{
    /// <summary>
    /// Diese Klasse liest die Werte der PARAM.DAT aus. 
    /// </summary>
    /// <param name="Filename">Hier wird der Pfad und der Name der PARAM.DAT angegeben.</param>
    public class clsReadParam
    {
        #region Properties

        //pfad Server
        public string PRSTART{ get; private set; }

        /// <summary>
        /// Der Servername der aus der PARAM.DAT ausgelesen wird. (SQLServer=Servername)
        /// </summary>
        public string ServerName { get; private set; }

        /// <summary>
        /// Der Name des lokalen Rechners, der für die Offline-Datenbank verwendet wird.
        /// </summary>
        public string ServerNameOFF { get; private set; }

        /// <summary>
        /// Der SQLDatenbankname der aus der PARAM.DAT ausgelesen wird. (SQLDatenbank=Datenbankname)
        /// </summary>
        public string DatabaseName { get; private set; }

        /// <summary>
        /// Der OFFLINE-Datenbankname der aus der PARAM.DAT ausgelesen wird. (SQLDatenbankOFF=Datenbankname)
        /// </summary>
        public string DatabaseNameOFF { get; private set; }

        /// <summary>
        /// Der externe Datenbankname der aus der PARAM.DAT ausgelesen wird. (SQLDatenbankExtern=Datenbankname)
        /// </summary>
        public string DatabaseNameEX { get; private set; }

        /// <summary>
        /// Der gesamte DatenPfad der aus der PARAM.DAT ausgelesen wird. (SQLDatenbank=Datenbankname;DatenPfad)
        /// </summary>
        public string DataPath_Server { get; private set; }

        /// <summary>
        /// Der gesamte DatenPfad der aus der PARAM.DAT ausgelesen wird. (SQLDatenbank=Datenbankname;DatenPfad)
        /// </summary>
        public string DataPath_Client { get; private set; }

        /// <summary>
        /// Der gesamte DatenPfad der aus der PARAM.DAT ausgelesen wird. (SQLDatenbankOFF=Datenbankname;DatenPfad)
        /// </summary>
        public string DataPathOFF { get; private set; }

                /// <summary>
        /// Der gesamte DatenPfad der aus der PARAM.DAT ausgelesen wird. (SQLDatenbankExtern=Datenbankname;DatenPfad)
        /// </summary>
        public string DataPathEX_Server { get; private set; }

        /// <summary>
        /// Der gesamte DatenPfad der aus der PARAM.DAT ausgelesen wird. (SQLDatenbankExtern=Datenbankname;DatenPfad)
        /// </summary>
        public string DataPathEX_Client { get; private set; }

        /// <summary>
        /// Der ConnectionString der für die Datenbankverbindung benötigt wird.
        /// </summary>
        public string ConnectionString { get; private set; }

        /// <summary>
        /// Der ConnectionString für die Offline-Datenbankverbindung benötigt wird.
        /// </summary>
        public string ConnectionStringOFF { get; private set; }

        /// <summary>
        /// Der ConnectionString für die externe Datenbankverbindung benötigt wird.
        /// </summary>
        public string ConnectionStringEX { get; private set; }

        /// <summary>
        /// Diese Variable gibt wieder ob die Komponente die diese Klasse benutzt auf den Datebankserver ist
        /// oder nicht.
        /// </summary>
        public bool MachineIsServer { get; private set; }

        /// <summary>
        /// Auf "true" gesetzt, wenn ExternAR=1 aus der PARAM.DAT ausgelesen wird. Sonst "false"
        /// </summary>
        public bool ExternAR { get; private set; }

        /// <summary>
        /// Auf "true" gesetzt, wenn ExternBD=1 aus der PARAM.DAT ausgelesen wird. Sonst "false"
        /// </summary>
        public bool ExternBD { get; private set; }

        /// <summary>
        /// Auf "true" gesetzt, wenn ExternCD=1 aus der PARAM.DAT ausgelesen wird. Sonst "false"
        /// </summary>
        public bool ExternCD { get; private set; }

        /// <summary>
        /// Auf "true" gesetzt, wenn ExternGA=1 aus der PARAM.DAT ausgelesen wird. Sonst "false"
        /// </summary>
        public bool ExternGA { get; private set; }

        /// <summary>
        /// Auf "true" gesetzt, wenn ExternGS=1 aus der PARAM.DAT ausgelesen wird. Sonst "false"
        /// </summary>
        public bool ExternGS { get; private set; }

        /// <summary>
        /// Auf "true" gesetzt, wenn ExternKB=1 aus der PARAM.DAT ausgelesen wird. Sonst "false"
        /// </summary>
        public bool ExternKB { get; private set; }

        /// <summary>
        /// Auf "true" gesetzt, wenn ExternKI=1 aus der PARAM.DAT ausgelesen wird. Sonst "false"
        /// </summary>
        public bool ExternKI { get; private set; }

        /// <summary>
        /// Auf "true" gesetzt, wenn ExternLI=1 aus der PARAM.DAT ausgelesen wird. Sonst "false"
        /// </summary>
        public bool ExternLI { get; private set; }

        /// <summary>
        /// Auf "true" gesetzt, wenn ExternZI=1 aus der PARAM.DAT ausgelesen wird. Sonst "false"
        /// </summary>
        public bool ExternZI { get; private set; }

        /// <summary>
        /// Auf "true" gesetzt, wenn ExternFAP=1 aus der PARAM.DAT ausgelesen wird. Sonst "false"
        /// </summary>
        public bool ExternFAP { get; private set; }

        /// <summary>
        /// Wenn <paramref name="ExternAR"/> = "true" ist , dann wird hier der Datenbankname aus dem PARAM.DAT zurückgegeben plus der Punkt zum ansprechen einer Datenbank über den SQL Server. Beispiel: MELZERV5Demo.
        /// </summary>
        public string DB_NameEX_AR { get { if (ExternAR == false) return string.Empty; return DatabaseNameEX + "."; } }

        /// <summary>
        /// Wenn <paramref name="ExternBD"/> = "true" ist , dann wird hier der Datenbankname aus dem PARAM.DAT zurückgegeben plus der Punkt zum ansprechen einer Datenbank über den SQL Server. Beispiel: MELZERV5Demo.
        /// </summary>
        public string DB_NameEX_BD { get { if (ExternBD == false) return string.Empty; return DatabaseNameEX + "."; } }

        /// <summary>
        /// Wenn <paramref name="ExternCD"/> = "true" ist , dann wird hier der Datenbankname aus dem PARAM.DAT zurückgegeben plus der Punkt zum ansprechen einer Datenbank über den SQL Server. Beispiel: MELZERV5Demo.
        /// </summary>
        public string DB_NameEX_CD { get { if (ExternCD == false) return string.Empty; return DatabaseNameEX + "."; } }

        /// <summary>
        /// Wenn <paramref name="ExternGA"/> = "true" ist , dann wird hier der Datenbankname aus dem PARAM.DAT zurückgegeben plus der Punkt zum ansprechen einer Datenbank über den SQL Server. Beispiel: MELZERV5Demo.
        /// </summary>
        public string DB_NameEX_GA { get { if (ExternGA == false) return string.Empty; return DatabaseNameEX + "."; } }

        /// <summary>
        /// Wenn <paramref name="ExternGS"/> = "true" ist , dann wird hier der Datenbankname aus dem PARAM.DAT zurückgegeben plus der Punkt zum ansprechen einer Datenbank über den SQL Server. Beispiel: MELZERV5Demo.
        /// </summary>
        public string DB_NameEX_GS { get { if (ExternGS == false) return string.Empty; return DatabaseNameEX + "."; } }

        /// <summary>
        /// Wenn <paramref name="ExternKB"/> = "true" ist , dann wird hier der Datenbankname aus dem PARAM.DAT zurückgegeben plus der Punkt zum ansprechen einer Datenbank über den SQL Server. Beispiel: MELZERV5Demo.
        /// </summary>
        public string DB_NameEX_KB { get { if (ExternKB == false) return string.Empty; return DatabaseNameEX + "."; } }

        /// <summary>
        /// Wenn <paramref name="ExternKI"/> = "true" ist , dann wird hier der Datenbankname aus dem PARAM.DAT zurückgegeben plus der Punkt zum ansprechen einer Datenbank über den SQL Server. Beispiel: MELZERV5Demo.
        /// </summary>
        public string DB_NameEX_KI { get { if (ExternKI == false) return string.Empty; return DatabaseNameEX + "."; } }

        /// <summary>
        /// Wenn <paramref name="ExternLI"/> = "true" ist , dann wird hier der Datenbankname aus dem PARAM.DAT zurückgegeben plus der Punkt zum ansprechen einer Datenbank über den SQL Server. Beispiel: MELZERV5Demo.
        /// </summary>
        public string DB_NameEX_LI { get { if (ExternLI == false) return string.Empty; return DatabaseNameEX + "."; } }

        /// <summary>
        /// Wenn <paramref name="ExternZI"/> = "true" ist , dann wird hier der Datenbankname aus dem PARAM.DAT zurückgegeben plus der Punkt zum ansprechen einer Datenbank über den SQL Server. Beispiel: MELZERV5Demo.
        /// </summary>
        public string DB_NameEX_ZI { get { if (ExternZI == false) return string.Empty; return DatabaseNameEX + "."; } }

        /// <summary>
        /// Wenn <paramref name="ExternFAP"/> = "true" ist , dann wird hier der Datenbankname aus dem PARAM.DAT zurückgegeben plus der Punkt zum ansprechen einer Datenbank über den SQL Server. Beispiel: MELZERV5Demo.
        /// </summary>
        public string DB_NameEX_FAP { get { if (ExternFAP == false) return string.Empty; return DatabaseNameEX + "."; } }

        /// <summary>
        /// Auf true gesetzt, wenn Wg-3stellig=1 aus der PARAM.DAT ausgelesen wird.
        /// </summary>
        public bool WG_dreistellig { get; private set; }

        /// <summary>
        /// Das Systempasswort was aus der PARAM.DAT ausgelesen wird. (PW=XXXX)
        /// </summary>
        public string SystemPasswort { get; private set; }

        /// <summary>
        /// Der Text der im TI-Planungsgrid beim Zimmerbuchen angezeigt wird wenn die Stammgastkolonne gewählt wird und der BW belegt ist.
        /// </summary>
        public string TiPlanStammgaesteText { get; private set; }

        /// <summary>
        /// Nimmt die FiskalURL aus [FISKAL]-Bereich der PARAM.DAT auf.
        /// </summary>
        public string FiskalURL { get; private set; }

        /// <summary>
        /// Nimmt die FiskalCashboxID aus [FISKAL]-Bereich der PARAM.DAT auf.
        /// </summary>
        public string FiskalCashboxID { get; private set; }

        /// <summary>
        /// Nimmt den FiskalPfadSqlite aus [FISKAL]-Bereich der PARAM.DAT auf.
        /// </summary>
        public string FiskalPfadSqlite { get; private set; }

        /// <summary>
        /// Nimmt den LaenderCode aus [FISKAL]-Bereich der PARAM.DAT auf.
        /// </summary>
        public string FiskalLaenderCode { get; private set; }

        /// <summary>
        /// Nimmt den FiskalDevicePath aus [FISKAL]-Bereich der PARAM.DAT auf.
        /// </summary>
        public string FiskalDevicePath { get; private set; }

        /// <summary>
        /// Kann einen stringwert aus der PARAM.DAT beinhalten, falls erforderlich.
        /// </summary>
        public string FiskalClientID { get; private set; }

        /// <summary>
        /// Fehlercodes: (0) = kein Fehler | (-1) = Datei wurde nicht gefunden | (-2) = Fehler beim Lesen der Datei
        /// </summary>
        public int ErrorNumber { get; private set; }

        #endregion
        #region Fields

        string sFilename = string.Empty;
        string sCategory = string.Empty;
        /// <summary>
        /// Only these sections are parsed; lines in any other section are skipped.
        /// </summary>
        List<string> sListCategories;

        //Zählt für FOR-Schleife
        int iCount;

        #endregion

        #region Methods

        /// <summary>
        /// Parses the whole file inside the constructor; callers read the properties afterwards.
        /// ErrorNumber stays 0 on success, -1 if the file is missing, -2 if reading fails or any
        /// single value fails. A failing value does not stop later lines from being parsed.
        /// </summary>
        public clsReadParam(string Filename)
        {


            //properties immer auf empty setzen weil ansonsten die vorherigen Werte erhalten bleiben
            foreach (PropertyInfo pi in typeof(clsReadParam).
    GetProperties())
            {
                // Can't do anything about indexed properties
                if (pi.PropertyType.IsClass &&
                   pi.DeclaringType.Assembly.FullName == typeof(clsReadParam).Assembly.FullName &&
                   pi.CanWrite &&
                   pi.PropertyType == typeof(string))
                {
                    // Every public string property with a setter starts empty, so a key absent
                    // from the file reads as empty, never null. The computed DB_NameEX_*
                    // properties have no setter and are skipped. Bool properties are not touched
                    // and stay false unless their key appears.
                    pi.SetValue(this, string.Empty, null);
                }
            }

            sFilename = Filename;

            // With -1 every string property stays empty and every flag false.
            if(File.Exists(sFilename) == false)
            {
                ErrorNumber = -1;
                return;
            }
            

            try
            {


                // System-Variable
                sListCategories = new List<string>();
                // Entries are uppercase because header lines are trimmed and uppercased before the
                // lookup, so [sql] in the file matches too.
                sListCategories.Add("[SYSTEM]");
                sListCategories.Add("[SQL]");
                sListCategories.Add("[RKSV]");
                sListCategories.Add("[FISKAL]");

                //Datei öffnen
                StreamReader rSR = File.OpenText(sFilename);

                // Blank lines and lines whose trimmed text starts with REM (any case) are skipped.
                // That includes any key that happens to begin with those letters. Reading stops at
                // the first header met after four wanted headers have been entered, so anything
                // later is never parsed.
                string sInput = null;

                //Lese die Datei zeilenweise aus
                while ((sInput = rSR.ReadLine()) != null)
                {
                    //Wenn zeile nicht leer und nicht REM-Kommentar dann
                    if (sInput != string.Empty && sInput.Trim().ToUpper().StartsWith("REM") == false)
                    {

                        //Prüfe ob neuer Bereich erreicht ist
                        if (sInput.Trim().StartsWith("["))
                        {
                            //wenn alles gefunden wurde abbrechen
                            if (iCount == sListCategories.Count)
                                break;


                            // A header not in the list clears sCategory, so its key lines are
                            // ignored until the next wanted header.
                            if (sListCategories.Contains(sInput.Trim().ToUpper()))
                            {

                                //entferne die Leerzeichen und ersetze sCategory
                                sCategory = sInput.Trim().ToUpper(); // example: [SQL]
                                // Counts headers entered, not distinct sections. A wanted header
                                // that appears twice counts twice and can end the reading before a
                                // later wanted section.
                                iCount += 1;

                            }
                            else
                            {
                                //bereich gefunden aber die Einträge in dem Bereich möchten wir nicht also setzen wir sCategory auf null
                                sCategory = string.Empty;
                            }
                        }

                        // wenn Kategory nicht leer
                        else if (sCategory != string.Empty)
                        {
                            // referenz from start of line to the rest of the line
                            this.readParamValues(sInput.Trim());
                        }
                    }
                }

                rSR.Close();
            }
            catch
            {
                // Any I/O failure ends parsing; values read before it are kept.
                this.ErrorNumber = -2;
            }
        }

        /// <summary>
        /// Keys match case-insensitively by prefix, and the first matching branch wins. An unknown
        /// key is ignored. A repeated key overwrites the earlier value. Values are everything after
        /// the first '=', so they may themselves contain '='.
        /// </summary>
        private void readParamValues(string sInput)
        {
            // Whitespace-only lines arrive here empty after trimming.
            if (string.IsNullOrEmpty(sInput))
                return;


            try
            {




                // The constructor only calls this when sCategory is one of the four list entries.
                switch (sCategory)
                {
                    case "[SYSTEM]":
                        {
                            if (sInput.ToUpper().StartsWith("PRSTART="))
                            {

                                //extract
                                PRSTART = sInput.Substring(sInput.IndexOf("=") + 1);

                                // Ensures a trailing backslash so file names can be appended
                                // directly, e.g. C:\x3000 becomes C:\x3000\. An empty value
                                // becomes a lone backslash.
                                if(!PRSTART.EndsWith("\\"))
                                {
                                    PRSTART = PRSTART + "\\";
                                }

                            }
                            else if (sInput.ToUpper() == "WG-3STELLIG=1")
                            {
                                // Only the exact text WG-3STELLIG=1 (any case, no spaces) sets
                                // this; any other value leaves it false.
                                this.WG_dreistellig = true;
                            }
                            else if (sInput.ToUpper().StartsWith("STAMMGAESTE="))
                            {
                                this.TiPlanStammgaesteText = sInput.Substring(sInput.IndexOf("=") + 1);
                            }
                            else if (sInput.ToUpper().StartsWith("PW="))
                            {
                                this.SystemPasswort = sInput.Substring(sInput.IndexOf("=") + 1);
                            }
                            
                          
                        
                            break;
                        }
                    case "[SQL]":
                        {


                            if (sInput.ToUpper().StartsWith("SQLSERVER="))
                            {
                                this.ServerName = sInput.Substring(sInput.IndexOf("=") + 1);

                                // Equal apart from case only. Any other spelling of the host, such
                                // as an instance suffix, makes this false.
                                this.MachineIsServer = (Environment.MachineName.ToUpper() == this.ServerName.ToUpper());

                            }
                            else if (sInput.ToUpper().StartsWith("SQLDATENBANK="))
                            {
                                // Layout is Databasename;ServerPath[;ClientPath]. Without a second
                                // field, index 1 throws. DatabaseName is then already set, but no
                                // path or ConnectionString is, and ErrorNumber becomes -2.
                                sInput = sInput.Substring(sInput.IndexOf("=") + 1);

                                string[] sArrayDATA = sInput.Split(new string[] { ";" }, StringSplitOptions.None); //sArrayDATA : machine1;G: | machine1;//192.168.2.102/c$ | machine1;\\server\noshareconfigured | machine1;C:\x3000\Datenbank 
                                this.DatabaseName = sArrayDATA[0];
                                this.DataPath_Server = sArrayDATA[1];

                                // The client path falls back to the server path, e.g. DB;G:;H:
                                // gives H: and DB;G: gives G:. Fields past the third are ignored.
                                if (sArrayDATA.GetLength(0) > 2)
                                    this.DataPath_Client = sArrayDATA[2];
                                else
                                    this.DataPath_Client = sArrayDATA[1];

                                // Uses ServerName as it stands now. SQLSERVER= must therefore come
                                // before SQLDATENBANK= in the file, or the server part is empty.
                                this.ConnectionString = "Server Name=" + this.ServerName + ";Database Name=" + this.DatabaseName + ";";

                            }
                            else if (sInput.ToUpper().StartsWith("SQLDATENBANKOFF="))
                            {



                                // The path part is optional here. Without it, DataPathOFF stays
                                // empty.
                                sInput = sInput.Substring(sInput.IndexOf("=") + 1);


                                string[] sArrayDATA = sInput.Split(new string[] { ";" }, StringSplitOptions.None); //sArrayDATA : machine1;G: | machine1;//192.168.2.102/c$ | machine1;\\server\noshareconfigured | machine1;C:\x3000\Datenbank 
                                this.DatabaseNameOFF = sArrayDATA[0];

                                if (sArrayDATA.GetLength(0) > 1)
                                    this.DataPathOFF = sArrayDATA[1];

                                // The offline database is always addressed on the local machine,
                                // whatever SQLSERVER holds.
                                this.ServerNameOFF = Environment.MachineName;
                                this.ConnectionStringOFF = "Server Name=" + this.ServerNameOFF + ";Database Name=" + this.DatabaseNameOFF + ";";

                            }
                            else if (sInput.ToUpper().StartsWith("SQLDATENBANKEXTERN="))
                            {
                                sInput = sInput.Substring(sInput.IndexOf("=") + 1);

                                //sArrayDATA : machine1;G: | machine1;//192.168.2.102/c$ | machine1;\\server\noshareconfigured | machine1;C:\x3000\Datenbank 
                                string[] sArrayDATA = sInput.Split(new string[] { ";" }, StringSplitOptions.None);
                                // As with SQLDATENBANK, a missing second field throws and sets -2
                                // after DatabaseNameEX is stored.
                                this.DatabaseNameEX = sArrayDATA[0];
                                this.DataPathEX_Server = sArrayDATA[1];

                                // The client path is taken only with exactly three fields. With
                                // two, or with four or more, it falls back to the server path.
                                if (sArrayDATA.GetLength(0) == 3)
                                    this.DataPathEX_Client = sArrayDATA[2];
                                else
                                    this.DataPathEX_Client = sArrayDATA[1];

                                // Addressed on the SQLSERVER host, so SQLSERVER= must also come
                                // earlier in the file.
                                this.ConnectionStringEX = "Server Name=" + this.ServerName + ";Database Name=" + this.DatabaseNameEX + ";";

                            }
                            else if (sInput.ToUpper().StartsWith("EXTERNAR=1"))
                            {
                                // Prefix match, so EXTERNAR=10 sets the flag too. These flags are
                                // only ever set to true.
                                this.ExternAR = true;
                            }
                            else if (sInput.ToUpper().StartsWith("EXTERNBD=1"))
                            {
                                this.ExternBD = true;
                            }
                            else if (sInput.ToUpper().StartsWith("EXTERNCD=1"))
                            {
                                this.ExternCD = true;
                            }
                            else if (sInput.ToUpper().StartsWith("EXTERNGA=1"))
                            {
                                this.ExternGA = true;
                            }
                            else if (sInput.ToUpper().StartsWith("EXTERNGS=1"))
                            {
                                this.ExternGS = true;
                            }
                            else if (sInput.ToUpper().StartsWith("EXTERNKB=1"))
                            {
                                this.ExternKB = true;
                            }
                            else if (sInput.ToUpper().StartsWith("EXTERNKI=1"))
                            {
                                this.ExternKI = true;
                            }
                            else if (sInput.ToUpper().StartsWith("EXTERNLI=1"))
                            {
                                this.ExternLI = true;
                            }
                            else if (sInput.ToUpper().StartsWith("EXTERNZI=1"))
                            {
                                this.ExternZI = true;
                            }
                            else if (sInput.ToUpper().StartsWith("EXTERNFAP=1"))
                            {
                                this.ExternFAP = true;
                            }
                            break;
                        }
                    // Both sections fill the same Fiskal* properties; whichever line is read later
                    // wins.
                    case "[RKSV]":
                    case "[FISKAL]":
                        {
                            if (sInput.ToUpper().StartsWith("LAENDERCODE="))
                            {
                                // The only value stored uppercase.
                                this.FiskalLaenderCode = sInput.Substring(sInput.IndexOf("=") + 1).ToUpper();
                            }
                            else if (sInput.ToUpper().StartsWith("URL="))
                            {
                                this.FiskalURL = sInput.Substring(sInput.IndexOf("=") + 1);
                            }
                            else if (sInput.ToUpper().StartsWith("CASHBOXID="))
                            {
                                this.FiskalCashboxID = sInput.Substring(sInput.IndexOf("=") + 1);
                            }
                            else if (sInput.ToUpper().StartsWith("PFADSQLITE="))
                            {
                                this.FiskalPfadSqlite = sInput.Substring(sInput.IndexOf("=") + 1);
                            }
                            else if (sInput.ToUpper().StartsWith("DEVICEPATH="))
                            {
                                this.FiskalDevicePath = sInput.Substring(sInput.IndexOf("=") + 1);

                                // Keeps just the first character, e.g. E:\fiskal becomes E. An
                                // empty value stays empty.
                                if (this.FiskalDevicePath.Length > 1)
                                    this.FiskalDevicePath = this.FiskalDevicePath.Substring(0, 1);
                            }
                            else if (sInput.ToUpper().StartsWith("CLIENTID="))
                            {
                                this.FiskalClientID = sInput.Substring(sInput.IndexOf("=") + 1);
                            }
                            break;
                        }
                }




            }
            catch
            {
                // Stays -2 even though later lines are still parsed; nothing resets it to 0.
                this.ErrorNumber = -2;
                return;
            }
            
        }
        #endregion

    }
}

/*
 * Reads the register folder given as the only or first argument, prints the error numbers of both
 * files and one line per configured module, and with 'start' or 'stop' plus a module name runs
 * that action on the module. Each module's folder is set through SetKassenverzeichnis before
 * anything that depends on it is used. Exit code 0 means success; 1 means a usage error, an
 * unknown module or a failed action.
 */
using System;
using System.Linq;

namespace X3000_ControlCenterCommon.Example
{
    /// <summary>
    /// Liest PARAM.DAT und X3000ControlCenter.xml eines Kassenverzeichnisses, listet die Module
    /// und startet oder stoppt eines davon.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Two forms are accepted: one argument, or three with 'start' or 'stop' second. Two
            // arguments, or 'restart' as the action, print the usage line and return 1.
            if (args.Length != 1 && !(args.Length == 3 && (args[1] == "start" || args[1] == "stop")))
            {
                Console.WriteLine("Aufruf: Example KASSENVERZEICHNIS [start|stop MODULNAME]");
                return 1;
            }
            string kassenverzeichnis = args[0];

            // The path is joined with a backslash and not checked here; a missing file shows up as
            // ErrorNumber -1 rather than as an exception.
            var param = new clsReadParam(kassenverzeichnis + "\\PARAM.DAT");
            Console.WriteLine("PARAM.DAT: Fehler " + param.ErrorNumber + ", Datenbank " + param.DatabaseName + " auf " + param.ServerName);

            var settings = new ControlCenterSettings(kassenverzeichnis + "\\X3000ControlCenter.xml");
            // Read must run before ModulItems and Freigabeverzeichnis are used, because they are
            // filled from the file.
            settings.Read();
            Console.WriteLine("X3000ControlCenter.xml: Fehler " + settings.ErrorNumber + " " + settings.ErrorMessage);

            foreach (ModulModel modul in settings.ModulItems)
            {
                // Offline mode is off here, so the module gets the local folder for this or an
                // unnamed machine and the share for another machine. The printed path, the file
                // names and the later start or stop all depend on this call.
                modul.SetKassenverzeichnis(false, false, kassenverzeichnis, settings.Freigabeverzeichnis);
                Console.WriteLine(modul.ModulName + " | " + modul.ModulTyp + " | " + modul.Pfad + " | " + modul.GetPRSTARTFilename() + " | " + modul.getENDFilename());
            }

            if (args.Length == 3)
            {
                // The match is exact and case-sensitive; with duplicate names the first module
                // wins.
                ModulModel modul = settings.ModulItems.FirstOrDefault(m => m.ModulName == args[2]);
                if (modul == null)
                {
                    Console.WriteLine("Modul nicht gefunden: " + args[2]);
                    return 1;
                }

                // Failures such as DirectoryNotFoundException for a missing folder are turned into
                // a message and exit code 1.
                try
                {
                    if (args[1] == "start")
                        modul.Start(modul.Kassenverzeichnis);
                    else
                        modul.Stop(modul.Kassenverzeichnis);
                    Console.WriteLine(args[1] + " " + modul.ModulName + ": OK");
                }
                catch (Exception ex)
                {
                    Console.WriteLine(args[1] + " " + modul.ModulName + ": " + ex.Message);
                    return 1;
                }
            }
            return 0;
        }
    }
}

/*
 * Heartbeat payload types: a version string, a list of module entries and one control-center
 * record holding a single server and a list of clients. The module and control-center constructors
 * create their nested objects, so a freshly built instance never holds null for them. A module
 * entry's Typ reuses ModulModel.Type, so it has the same numeric values as the module list of the
 * control center.
 */
using System;
using System.Collections.Generic;
using X3000_ControlCenterCommon;

namespace X3000_ControlCenterCommon.Model.API.X3000
{
    public class HeartbeatModel
    {
        public HeartbeatModel()
        {
            // Created up front so callers can add entries at once without a null check.
            PelrivexX3000Module = new List<PelrivexX3000Modul>();
            X3000ControlCenter = new X3000ControlCenter();
        }

        public String PelrivexX3000Version { get; set; }

        public List<PelrivexX3000Modul> PelrivexX3000Module { get; set; }

        public X3000ControlCenter X3000ControlCenter { get; set; }
    }

    public class PelrivexX3000Modul
    {
        public String Name { get; set; }

        public String WSNR { get; set; }

        public String ClientName { get; set; }

        public ModulModel.Type Typ { get; set; }

        public Boolean IsRunning { get; set; }
    }

    public class X3000ControlCenter
    {
        public X3000ControlCenter()
        {
            // The server record always exists after construction; only its fields start empty.
            Server = new X3000ControlCenterServer();
            Clients = new List<X3000ControlCenterClient>();
        }

        public X3000ControlCenterServer Server { get; set; }

        public List<X3000ControlCenterClient> Clients { get; set; }
    }

    public class X3000ControlCenterServer
    {
        public String Name { get; set; }

        public String Version { get; set; }

        public Boolean IsRunning { get; set; }

        public String TeamviewerID { get; set; }

        public Boolean IsMainDirectory { get; set; }

        public String ServiceVersion { get; set; }
    }

    public class X3000ControlCenterClient
    {
        public String Name { get; set; }

        public String Version { get; set; }

        public Boolean IsRunning { get; set; }

        public String TeamviewerID { get; set; }
    }
}

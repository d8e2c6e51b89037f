/*
 * Plain data carrier without logic; UpdateTime is nullable and can stay empty independently of the
 * Update flag.
 */
using System;

namespace X3000_ControlCenterCommon
{
    public class HeartbeatResponse
    {
        public bool SendModulStatus { get; set; }

        public bool Update { get; set; }
        public DateTime? UpdateTime { get; set; }
        public bool Neustart { get; set; }

        public bool SendPelrivexX3000Version { get; set; }

        public int NeueVersionID { get; set; }
    }
}

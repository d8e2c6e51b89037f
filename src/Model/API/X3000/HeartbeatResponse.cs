/*
 * Heartbeat answer holding flags, an optional time, a version id and a list of client names; the
 * constructor makes that list empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace X3000_ControlCenterCommon.Model.API.X3000
{
    public class HeartbeatResponse
    {
        public HeartbeatResponse()
        {
            UpdateX3000CCClients = new List<String>();
        }

        public bool IsSyncEnabled { get; set; }

        public bool UpdatePelrivexX3000 { get; set; }

        /// <summary>
        /// Nullable, so "no time given" stays distinct from a real value.
        /// </summary>
        public DateTime? UpdatetimePelrivexX3000 { get; set; }

        public bool UpdatePelrivexX3000Restart { get; set; }

        public int UpdatePelrivexX3000NewVersionId { get; set; }

        public bool UpdateX3000CCServer { get; set; }

        public List<String> UpdateX3000CCClients { get; set; }
    }
}

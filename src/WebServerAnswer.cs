/*
 * Plain data carrier without logic; SendModulStatusOfZeilennr is an int, while UpdateTime is
 * nullable.
 */
using System;

namespace X3000_ControlCenterCommon
{
    public class WebServerAnswer
    {
        public int SendModulStatusOfZeilennr { get; set; }
        public bool Update { get; set; }
        public DateTime? UpdateTime { get; set; }
        public bool Neustart { get; set; }
    }
}

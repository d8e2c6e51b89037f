/*
 * Plain data carrier with lowercase property names and no logic; modultyp reuses the nested Type
 * of ModulModel, and timestamp is a non-nullable DateTime.
 */
using System;

namespace X3000_ControlCenterCommon
{
    public class ModulStatus
    {
        public int kundennr { get; set; }
        public int zeilennr { get; set; }
        public string modulname { get; set; }
        public ModulModel.Type modultyp { get; set; }
        public string wsnr { get; set; }
        public string machinename { get; set; }
        public bool running { get; set; }
        public DateTime timestamp { get; set; }
    }
}

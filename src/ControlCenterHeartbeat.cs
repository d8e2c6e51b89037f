/*
 * Plain data carrier with a kundennr value and a list of zeilennr values, no logic.
 */
using System.Collections.Generic;

namespace X3000_ControlCenterCommon
{
    public class ControlCenterHeartbeat
    {
        public int kundennr { get; set; }
        public List<int> zeilennr { get; set; }
    }
}

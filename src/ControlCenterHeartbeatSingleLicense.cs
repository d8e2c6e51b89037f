/*
 * Plain data carrier pairing one kundennr with one zeilennr and a master flag.
 */
namespace X3000_ControlCenterCommon
{
    public class ControlCenterHeartbeatSingleLicense
    {
        public int kundennr { get; set; }
        public int zeilennr { get; set; }
        public bool master { get; set; }
    }
}

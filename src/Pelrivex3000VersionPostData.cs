/*
 * Plain data carrier pairing kundennr and zeilennr with a version string.
 */
namespace X3000_ControlCenterCommon
{
    public class Pelrivex3000VersionPostData
    {
        public int kundennr { get; set; }
        public int zeilennr { get; set; }
        public string version { get; set; }
    }
}

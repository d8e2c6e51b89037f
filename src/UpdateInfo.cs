/*
 * Plain data carrier: an UpdateIsSet flag and an optional UpdateTime.
 */
using System;

namespace X3000_ControlCenterCommon
{
    public class UpdateInfo
    {
        public bool UpdateIsSet { get; set; }

        public DateTime? UpdateTime { get; set; }
    }
}

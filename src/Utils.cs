/*
 * Enumerations: an application-or-service kind with Description attributes for display text, and a
 * set of named integer ids.
 */
using System.ServiceProcess;
using System.ComponentModel;

namespace X3000_ControlCenterCommon
{
    public enum CustomApplicationType
    {
        [Description("Application")]
        Application = 0,
        [Description("Service")]
        Service = 1,
    }

    /// <summary>
    /// Every member has an explicit value and the values are not in declaration order, so
    /// reordering or inserting members leaves the stored numbers unchanged.
    /// </summary>
    public enum X3000ID
    {
        v1604 = 1,
        v1605 = 2,
        v1606 = 3,
        v1607 = 12,
        v1608 = 17,
        v17 = 20,
        Betav1605 = 8,
        Betav1606 = 9,
        Betav1607 = 13,
        Betav1608 = 16,
        Betav17 = 19,

        X3000_Service_1605 = 6,
        X3000_Service_1606 = 7,
        X3000_Service_1607 = 15,
        X3000_Service_1608 = 18,

        ControlCenterServer = 4,
        ControlCenterClient = 5,

        ControlCenterServerV2 = 11,
        ControlCenterClientV2 = 14
    }
}

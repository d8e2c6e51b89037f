/*
 * One configuration entry: a number, a label, a kind and an elevation flag.
 */
using System;

namespace X3000_ControlCenterCommon.Model
{
    public class ConfigurationItem
    {
        /// <summary>
        /// These numbers differ from ModulModel.Type, so values must not be cast directly between
        /// the two enums.
        /// </summary>
        public enum ControlCenterItemArt
        {
            Buero = 0,
            Kassa = 1,
            MobileKasse = 2,
            MobileKasseTablet = 3,
            Transfer = 4,
            Bondisplay = 5,
            Kundendisplay = 6,
            MobileInterfaces = 7,
            Interfaces = 8,
        }

        public ConfigurationItem()
        {
        }

        public String Nr { get; set; }

        public String Bezeichnung { get; set; }

        public ControlCenterItemArt Art { get; set; }

        public Boolean RunAsAdmin { get; set; }
    }
}

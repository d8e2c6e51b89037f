/*
 * Configuration holding a name, an integer, an optional time of day and a list of items.
 */
using System;
using System.Collections.Generic;

namespace X3000_ControlCenterCommon.Model
{
    public class ConfigurationFile
    {
        public ConfigurationFile()
        {
        }

        public String Lizenzname { get; set; }

        public Int32 Tageswechsel { get; set; }

        public DateTime? TageswechselUhrzeit { get; set; }

        /// <summary>
        /// Initialised inline, so a deserialised or new instance starts with an empty list.
        /// </summary>
        public List<ConfigurationItem> Items { get; set; } = new List<ConfigurationItem>();
    }
}

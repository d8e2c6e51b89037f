/*
 * Plain string properties with no logic, named like the Haendler-prefixed and UpdateEmails
 * properties of ControlCenterConfiguration.
 */
namespace X3000_ControlCenterCommon
{
    public class HaendlerInfo
    {
        public string Name { get; set; }

        public string Adresse { get; set; }

        public string Telefon { get; set; }

        public string Email { get; set; }

        public string UpdateEmails { get; set; }

        public string Url { get; set; }
    }
}

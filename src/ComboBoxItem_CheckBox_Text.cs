/*
 * A list item with a name, a checked flag and a run flag; each setter calls the inherited
 * OnPropertyChanged only when the new value differs from the stored one.
 */
using System;
using System.Xml.Serialization;

namespace X3000_ControlCenterCommon
{
    public class ComboBoxItem_CheckBox_Text : MVVMBase
    {
        private string _name;
        private bool _isChecked;
        private bool _run;

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    // The comparison happens before upper-casing: with "ABC" stored, setting "abc"
                    // counts as a change, stores "ABC" again and still calls OnPropertyChanged.
                    _name = value.ToUpper();
                    OnPropertyChanged("Name");
                }
            }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;

                    OnPropertyChanged("IsChecked");
                }
            }
        }

        /// <summary>
        /// Runtime flag only, left out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public bool Run
        {
            get { return _run; }
            set
            {
                if (_run != value)
                {
                    _run = value;
                    OnPropertyChanged("Run");
                }
            }
        }
    }
}

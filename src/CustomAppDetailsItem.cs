/*
 * Describes one custom application or service entry bound to a UI, where each property setter
 * calls the inherited OnPropertyChanged only when its value changes. IsValid runs checks against
 * the local machine, and the IEditableObject methods snapshot and restore the values. The expected
 * order is BeginEdit, then changes, then EndEdit or CancelEdit. IsValid and ValidationMessage are
 * left out of the XML.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.ServiceProcess;
using System.Xml.Serialization;
using System.IO;

namespace X3000_ControlCenterCommon
{
    public class CustomAppDetailsItem : MVVMBase, IEditableObject
    {
        #region Fields

        /// <summary>
        /// Shallow copy taken by BeginEdit; it stays set after EndEdit, so a later CancelEdit
        /// restores the last snapshot.
        /// </summary>
        private CustomAppDetailsItem _backUp;

        private CustomApplicationType _type;
        private string _name;
        private string _fileName;
        private string _args;
        private string _workingDir;
        private bool _runAsAdmin;
        private string _serviceName;
        private bool _isActive;
        private bool _WaitForExit;
        private string _hostName;
        #endregion

        #region Properties

        public CustomApplicationType Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public string FileName
        {
            get { return _fileName; }
            set
            {
                if (_fileName != value)
                {
                    _fileName = value;
                    OnPropertyChanged("FileName");
                }
            }
        }

        public string Args
        {
            get { return _args; }
            set
            {
                if (_args != value)
                {
                    _args = value;
                    OnPropertyChanged("Args");
                }
            }
        }

        public string WorkingDir
        {
            get { return _workingDir; }
            set
            {
                if (_workingDir != value)
                {
                    _workingDir = value;
                    OnPropertyChanged("WorkingDir");
                }
            }
        }

        public bool RunAsAdmin
        {
            get { return _runAsAdmin; }
            set
            {
                if (_runAsAdmin != value)
                {
                    _runAsAdmin = value;
                    OnPropertyChanged("RunAsAdmin");
                }
            }
        }

        public string ServiceName
        {
            get { return _serviceName; }
            set
            {
                if (_serviceName != value)
                {
                    _serviceName = value;
                    OnPropertyChanged("ServiceName");
                }
            }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    OnPropertyChanged("IsActive");
                }
            }
        }

        public bool WaitForExit
        {
            get { return _WaitForExit; }
            set
            {
                if (_WaitForExit != value)
                {
                    _WaitForExit = value;
                    OnPropertyChanged("WaitForExit");
                }
            }
        }

        public string HostName
        {
            get { return _hostName; }
            set
            {
                if (_hostName != value)
                {
                    _hostName = value;
                    OnPropertyChanged("HostName");
                }
            }
        }

        /// <summary>
        /// Each read runs validate again, which touches the file system or enumerates installed
        /// services, and may overwrite ValidationMessage.
        /// </summary>
        [XmlIgnore]
        public bool IsValid
        {
            get
            {
                return this.validate();
            }
        }

        /// <summary>
        /// Holds the text of the last failed check only; a passing validation does not clear it.
        /// </summary>
        [XmlIgnore]
        public string ValidationMessage { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// Checks run in order and stop at the first result. An empty HostName fails. A HostName
        /// naming another machine passes with no further checks, since files and services are only
        /// looked up on this one. For the local host, an Application needs an existing FileName and
        /// WorkingDir, a Service needs an installed service of that exact name, and any other type
        /// passes.
        /// </summary>
        private bool validate()
        {
            if (String.IsNullOrEmpty(_hostName))
            {
                this.ValidationMessage = "Es wurde kein Client-PC ausgewählt";
                return false;
            }

            // Case-insensitive match: HostName "pc1" on a machine named "PC1" falls through to the
            // local checks.
            if (_hostName.ToLower() != Environment.MachineName.ToLower())
            {
                return true;
            }

            if (this._type == CustomApplicationType.Application)
            {
                if (File.Exists(this.FileName) == false)
                {
                    this.ValidationMessage = "Die ausgewähle Datei existiert nicht";
                    return false;
                }

                if (Directory.Exists(this.WorkingDir) == false)
                {
                    this.ValidationMessage = "Das ausgewähle Verzeichnis existiert nicht";
                    return false;
                }
            }
            else if (this._type == CustomApplicationType.Service)
            {
                // The lambda compares names with ==, which is case-sensitive, so "MyService" and
                // "myservice" count as different here.
                if (ServiceController.GetServices().Any(s => s.ServiceName == this.ServiceName) == false)
                {
                    this.ValidationMessage = "Der ausgewählte Dienst existiert nicht";
                    return false;
                }
            }

            return true;
        }

        public void BeginEdit()
        {
            // MemberwiseClone copies every field value into a new object, so later setter calls on
            // this item do not change the snapshot.
            this._backUp = this.MemberwiseClone() as CustomAppDetailsItem;
        }

        /// <summary>
        /// Nothing to commit, since edits were already applied directly to the properties.
        /// </summary>
        public void EndEdit()
        {
        }

        public void CancelEdit()
        {
            if (this._backUp == null)
                return;

            // Restoring through the setters instead of the fields means each value that actually
            // changes calls OnPropertyChanged, while unchanged ones stay silent.
            this.Type = this._backUp.Type;
            this.Name = this._backUp.Name;
            this.FileName = this._backUp.FileName;
            this.Args = this._backUp.Args;
            this.WorkingDir = this._backUp.WorkingDir;
            this.ServiceName = this._backUp.ServiceName;
            this.IsActive = this._backUp.IsActive;
            this.RunAsAdmin = this._backUp.RunAsAdmin;
            this.WaitForExit = this._backUp.WaitForExit;
            this.HostName = this._backUp.HostName;
        }
        #endregion
    }
}

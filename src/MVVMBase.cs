using System.ComponentModel;

namespace X3000_ControlCenterCommon
{
    /// <summary>
    /// Basisklasse der Modelle: meldet geänderte Eigenschaften an gebundene Ansichten.
    /// </summary>
    public abstract class MVVMBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TelroFen.Revit.SmartBrowserDock.UI.Base
{
    /// <summary>
    /// Change notification and the close request every view model shares; free of WPF types.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised by CloseView; the view closes itself when it hears it.</summary>
        public event Action<bool> Close;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        public void CloseView(bool result)
        {
            Close?.Invoke(result);
        }

        /// <summary>Called by the view once it is loaded.</summary>
        public virtual void ViewLoaded()
        {
        }
    }
}

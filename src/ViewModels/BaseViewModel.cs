using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace QUAVILIO.Products.Mobile.ViewModels
{
    /// <summary>
    /// Raises PropertyChanged for the bindings of the pages that use a view model.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}

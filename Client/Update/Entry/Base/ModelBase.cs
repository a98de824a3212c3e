/*
 * Base class for view models that tell bindings when a property changes. A setter calls
 * RaisePropertyChanged with no argument, and the caller's member name is filled in.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Update.Entry.Base
{
    public class ModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

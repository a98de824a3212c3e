/*
 * Adds to ModelBase a LoadedAction hook that does nothing unless overridden, and SetProperty,
 * which stores and notifies only when the default equality comparer sees a change.
 */
using System.Collections.Generic;
using Update.Entry.Base;

namespace Client.Common.ViewModel
{
    public class ViewModelBase : ModelBase
    {
        public virtual void LoadedAction()
        {
        }

        protected void SetProperty<T>(ref T storage, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return;
            storage = value;
            RaisePropertyChanged(propertyName);
        }
    }
}

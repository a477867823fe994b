using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BelteDex.JamLogic.Model
{
    /// <summary>
    /// The change notification shared by the model's bases. The model's setters name the changed
    /// property either by its name or by a key enum value; a key raises its own name. The several
    /// method names are the ones the setters of the different families of classes call.
    /// </summary>
    [Serializable]
    public abstract class NotifyingObject : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(Enum key) => OnPropertyChanged(key.ToString());

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) => OnPropertyChanged(propertyName);

        protected void RaisePropertyChanged(Enum fieldId) => OnPropertyChanged(fieldId.ToString());

        protected void RaiseChanged(Enum key) => OnPropertyChanged(key.ToString());

        protected void NotifyPropChanged(Enum key) => OnPropertyChanged(key.ToString());

        protected void NotifyChanges(Enum key) => OnPropertyChanged(key.ToString());

        protected void NotifyPropertyChanged(Enum key) => OnPropertyChanged(key.ToString());

        protected void NotifyPropertyChanged(string propertyName) => OnPropertyChanged(propertyName);

        protected void SetPropertyRaisePropertyChanged(string propertyName) => OnPropertyChanged(propertyName);

        protected void UpdateAll(Enum key) => OnPropertyChanged(key.ToString());

        /// <summary>
        /// Stores value and raises the change for key, unless the field already holds an equal
        /// value; returns whether it changed.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, Enum key)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(key.ToString());
            return true;
        }

        /// <summary>
        /// Listeners of PropertyChanged are what record an object as modified (to be saved), so
        /// marking it is raising the change of the property.
        /// </summary>
        public void MarkAsModified(string propertyName) => OnPropertyChanged(propertyName);

        protected void RaisePropertyChangedAndMarkDirty([CallerMemberName] string propertyName = null) => MarkAsModified(propertyName);
    }
}

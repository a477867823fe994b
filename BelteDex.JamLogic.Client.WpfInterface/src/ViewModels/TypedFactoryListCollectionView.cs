using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// A ListCollectionView whose new rows (AddNew, the grid's new-item row) come from a factory,
    /// for row types without a parameterless constructor.
    /// </summary>
    public class TypedFactoryListCollectionView<T> : ListCollectionView, IEditableCollectionView
    {
        private readonly Func<T> _factory;

        public TypedFactoryListCollectionView(IList list, Func<T> factory)
            : base(list)
        {
            _factory = factory;
        }

        bool IEditableCollectionView.CanAddNew => !IsEditingItem && !((IList)SourceCollection).IsFixedSize;

        object IEditableCollectionView.AddNew()
        {
            return AddNewItem(_factory());
        }
    }
}

using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BelteDex.Controls
{
    /// <summary>
    /// Rows of a property grid: the child rows of an item, or the row templates in Definitions.
    /// </summary>
    public class PropertyGridItemCollection : ObservableCollection<PropertyGridItem>
    {
        public PropertyGridItemCollection()
        {
        }

        public PropertyGridItemCollection(List<PropertyGridItem> items)
            : base(items)
        {
        }
    }
}

/*
 * Builds child property grid rows, one for each element of an enumerable Source, one level deeper
 * than this item. Each child uses the element as both DataContext and Source and shares this
 * item's Definitions. Each child can bind its header and content to member paths on the element.
 * Children start expanded or collapsed according to ChildIsExpanded.
 */
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BelteDex.Controls
{
    public class EnumerablePropertyGridItem : BaseEnumerablePropertyGridItem
    {
        protected override PropertyGridItemCollection GenerateProperties()
        {
            PropertyGridItemCollection newItems = new PropertyGridItemCollection();
            var newLevel = this.Level + 1;
            // A null or non-enumerable Source gives an empty collection instead of failing.
            if (!(this.Source is IEnumerable)) return newItems;
            // The query is lazy, so items are created only as the foreach below enumerates it;
            // Cast also passes null elements through.
            var enum_objects = from enumObject in (this.Source as IEnumerable).Cast<object>()
                               select new PropertyGridItem
                               {
                                   ParentDefinitionsContainer = this,
                                   Level = newLevel,
                                   DataContext = enumObject,
                                   Source = enumObject,
                                   HasChildProperties = true,
                                   Definitions = this.Definitions
                               };
            foreach (PropertyGridItem item in enum_objects)
            {
                System.Windows.Data.Binding binding;
                if (!string.IsNullOrEmpty(ChildHeaderMemberPath))
                {
                    binding = new System.Windows.Data.Binding(ChildHeaderMemberPath) { Mode = System.Windows.Data.BindingMode.OneWay };
                    // The binding has no explicit source, so it resolves against the item's
                    // DataContext, which is the element itself.
                    item.SetBinding(HeaderedContentControl.HeaderProperty, binding);
                }
                if(!string.IsNullOrEmpty(ChildContentMemberPath))
                {
                    binding = new System.Windows.Data.Binding(ChildContentMemberPath) { Mode = System.Windows.Data.BindingMode.OneWay };
                    item.SetBinding(ContentControl.ContentProperty, binding);
                }
                else
                {
                    item.ShowContent = false;
                }
                // This is read once per generation, so a later change to ChildIsExpanded does not
                // affect children already created.
                item.IsExpanded = this.ChildIsExpanded;
                newItems.Add(item);
            }
            return newItems;
        }

        /// <summary>
        /// The initial expanded state given to each generated child; it defaults to false.
        /// </summary>
        public bool ChildIsExpanded
        {
            get { return (bool)GetValue(ChildIsExpandedProperty); }
            set { SetValue(ChildIsExpandedProperty, value); }
        }

        public static readonly DependencyProperty ChildIsExpandedProperty =
        DependencyProperty.Register("ChildIsExpanded", typeof(bool), typeof(EnumerablePropertyGridItem), new UIPropertyMetadata(false));

    }
}

using System.Windows;

namespace BelteDex.Controls
{
    /// <summary>
    /// Row whose source is a collection: each subclass turns the elements into child rows in
    /// GenerateProperties. Such a row always has children to expand. The member paths name what
    /// each child shows as header and as content.
    /// </summary>
    public abstract class BaseEnumerablePropertyGridItem : PropertyGridItem
    {
        static BaseEnumerablePropertyGridItem()
        {
            HasChildPropertiesProperty.OverrideMetadata(typeof(BaseEnumerablePropertyGridItem), new FrameworkPropertyMetadata(true));
        }

        /// <summary>
        /// Binding path, on each element, of the child's header.
        /// </summary>
        public string ChildHeaderMemberPath
        {
            get { return (string)GetValue(ChildHeaderMemberPathProperty); }
            set { SetValue(ChildHeaderMemberPathProperty, value); }
        }

        public static readonly DependencyProperty ChildHeaderMemberPathProperty =
            DependencyProperty.Register("ChildHeaderMemberPath", typeof(string), typeof(BaseEnumerablePropertyGridItem), new UIPropertyMetadata(null, OnChildMemberPathChanged));

        /// <summary>
        /// Binding path, on each element, of the child's content.
        /// </summary>
        public string ChildContentMemberPath
        {
            get { return (string)GetValue(ChildContentMemberPathProperty); }
            set { SetValue(ChildContentMemberPathProperty, value); }
        }

        public static readonly DependencyProperty ChildContentMemberPathProperty =
            DependencyProperty.Register("ChildContentMemberPath", typeof(string), typeof(BaseEnumerablePropertyGridItem), new UIPropertyMetadata(null, OnChildMemberPathChanged));

        private static void OnChildMemberPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BaseEnumerablePropertyGridItem)d).ResetProperties();
        }

        protected abstract override PropertyGridItemCollection GenerateProperties();
    }
}

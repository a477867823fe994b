/*
 * Builds property-grid rows from a name/value collection: each element of an enumerable Source
 * becomes a child PropertyGridItem whose data context is that element. The element's name is read
 * by reflection through ChildPropertyNameMemberPath and matched against the inherited Definitions,
 * including simple wildcard patterns, to hide the row or borrow its content converter. The Source,
 * Header, Content and tooltip of each row are then bound through the Child member-path properties.
 * The returned collection begins with unnamed, untyped, visible definitions, followed by one row
 * per element that survives filtering.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BelteDex.Controls {
    public class NameValuePropertyGridItem : BaseEnumerablePropertyGridItem {
        /// <summary>
        /// Builds the child rows; Level + 1 is given to generated rows, and a non-enumerable Source
        /// yields only the fixed definition rows, left unattached.
        /// </summary>
        protected override PropertyGridItemCollection GenerateProperties() {
            // Definitions with no PropertyType and no PropertyName are kept as fixed rows ahead of
            // the generated ones; hidden definitions are dropped here.
            PropertyGridItemCollection properties = new PropertyGridItemCollection(Definitions.Where(T => T.PropertyType == null && T.Visibility == Visibility.Visible && string.IsNullOrEmpty(T.PropertyName)).ToList());
            if(!(Source is IEnumerable)) {
                return properties;
            }
            // Fixed rows share this item's definitions container and look at the whole collection
            // rather than at a single element.
            foreach(PropertyGridItem property in properties) {
                property.ParentDefinitionsContainer = ParentDefinitionsContainer;
                property.DataContext = Source;
            }
            var level = Level + 1;
            // Any exception while building one element's row, such as a name member returning null
            // before ToString, skips just that element; the loop continues with the next.
            foreach(var item in (IEnumerable)Source) {
                try {
                    PropertyGridItem define = null;
                    string propertyName = null;
                    // The name is read by reflection on each element's runtime type, so a
                    // collection of mixed types can resolve the member differently per element,
                    // and a type lacking it leaves propertyName null.
                    if(!string.IsNullOrEmpty(ChildPropertyNameMemberPath)) {
                        var v = item.GetType().GetProperty(ChildPropertyNameMemberPath);
                        if(v != null) {
                            propertyName = v.GetValue(item, null).ToString();
                            if(!string.IsNullOrEmpty(propertyName)) {
                                // The first definition in Definitions order wins; a pattern
                                // matches exactly, or "*Name" by suffix ("FirstName"), "Col*" by
                                // prefix ("Color"), or "*ab*" by containment ("xaby"), with every
                                // asterisk removed before comparing.
                                define = Definitions.FirstOrDefault(T => T.PropertyName != null && (T.PropertyName == propertyName || (T.PropertyName.StartsWith("*") && !T.PropertyName.EndsWith("*") && propertyName.EndsWith(T.PropertyName.Replace("*", ""))) || (!T.PropertyName.StartsWith("*") && T.PropertyName.EndsWith("*") && propertyName.StartsWith(T.PropertyName.Replace("*", ""))) || (T.PropertyName.StartsWith("*") && T.PropertyName.EndsWith("*") && propertyName.Contains(T.PropertyName.Replace("*", "")))));
                            }
                        }
                    }
                    // A matching definition that is not Visible hides the element entirely;
                    // without a match the row is still produced.
                    if(define != null && define.Visibility != Visibility.Visible) {
                        continue;
                    }
                    // DataContext is the element itself, so every binding below resolves its path
                    // against the element, not against this item's Source.
                    PropertyGridItem property = new PropertyGridItem() {
                        PropertyName = propertyName,
                        ParentDefinitionsContainer = this,
                        Level = level,
                        DataContext = item,
                    };
                    // Source is bound only while it still carries its default value source, so a
                    // value already supplied for the new row is not overwritten.
                    if(DependencyPropertyHelper.GetValueSource(property, PropertyGridItem.SourceProperty).BaseValueSource == BaseValueSource.Default && !string.IsNullOrEmpty(ChildSourceMemberPath)) {
                        var b = new Binding(ChildSourceMemberPath) {
                            ValidatesOnExceptions = true,
                            ValidatesOnDataErrors = true
                        };
                        property.SetBinding(PropertyGridItem.SourceProperty, b);
                    }
                    if(DependencyPropertyHelper.GetValueSource(property, HeaderedContentControl.HeaderProperty).BaseValueSource == BaseValueSource.Default && (!string.IsNullOrEmpty(ChildHeaderMemberPath) || !string.IsNullOrEmpty(ChildPropertyNameMemberPath))) {
                        // The header path falls back to ChildPropertyNameMemberPath only when
                        // ChildHeaderMemberPath is null; the binding is one-way, so the header
                        // never writes back to the element.
                        var b = new Binding(ChildHeaderMemberPath ?? ChildPropertyNameMemberPath) {
                            Mode = BindingMode.OneWay
                        };
                        property.SetBinding(HeaderedContentControl.HeaderProperty, b);
                    } else if(ChildHeader != null) {
                        property.Header = ChildHeader;
                    }
                    if(DependencyPropertyHelper.GetValueSource(property, ContentControl.ContentProperty).BaseValueSource == BaseValueSource.Default && (!string.IsNullOrEmpty(ChildContentMemberPath) || !string.IsNullOrEmpty(ChildSourceMemberPath))) {
                        // Content falls back to the Source path when no content path is
                        // null-checked as set, so by default the row displays the same member it
                        // edits.
                        var b = new Binding(ChildContentMemberPath ?? ChildSourceMemberPath) {
                            ValidatesOnExceptions = true,
                            ValidatesOnDataErrors = true
                        };
                        // The matched definition's converter is copied only when it was explicitly
                        // set on that definition; its parameter is copied likewise, and only
                        // together with the converter.
                        if(define != null && DependencyPropertyHelper.GetValueSource(define, PropertyGridItem.ContentConverterProperty).BaseValueSource != BaseValueSource.Default) {
                            b.Converter = define.ContentConverter;
                            if(DependencyPropertyHelper.GetValueSource(define, PropertyGridItem.ContentConverterParameterProperty).BaseValueSource != BaseValueSource.Default)
                                b.ConverterParameter = define.ContentConverterParameter;
                        }
                        property.SetBinding(ContentControl.ContentProperty, b);
                    }
                    if(DependencyPropertyHelper.GetValueSource(property, ChildContentToolTipMemberPathProperty).BaseValueSource == BaseValueSource.Default && !string.IsNullOrEmpty(ChildContentToolTipMemberPath)) {
                        // The tooltip binding applies ChildContentToolTipConverter, which may be
                        // null, in which case the raw member value is shown.
                        var b = new Binding(ChildContentToolTipMemberPath) {
                            ValidatesOnExceptions = true,
                            ValidatesOnDataErrors = true,
                            Converter = ChildContentToolTipConverter
                        };
                        property.SetBinding(PropertyGridItem.ContentToolTipProperty, b);
                    }
                    // Rows are appended in the collection's enumeration order after the fixed
                    // definition rows.
                    properties.Add(property);
                } catch {
                }
            }
            return properties;
        }

        /// <summary>
        /// Member name looked up by reflection on each element to name its row and select a
        /// definition; also the fallback header path.
        /// </summary>
        public string ChildPropertyNameMemberPath {
            get { return (string)GetValue(ChildPropertyNameMemberPathProperty); }
            set { SetValue(ChildPropertyNameMemberPathProperty, value); }
        }
        /// <summary>
        /// Binding path, relative to each element, for the row's Source and the fallback for its
        /// Content.
        /// </summary>
        public string ChildSourceMemberPath {
            get { return (string)GetValue(ChildSourceMemberPathProperty); }
            set { SetValue(ChildSourceMemberPathProperty, value); }
        }
        /// <summary>
        /// Binding path, relative to each element, for the row's content tooltip.
        /// </summary>
        public string ChildContentToolTipMemberPath {
            get { return (string)GetValue(ChildContentToolTipMemberPathProperty); }
            set { SetValue(ChildContentToolTipMemberPathProperty, value); }
        }
        /// <summary>
        /// Converter applied to the tooltip binding of every generated row.
        /// </summary>
        public IValueConverter ChildContentToolTipConverter {
            get { return (IValueConverter)GetValue(ChildContentToolTipConverterProperty); }
            set { SetValue(ChildContentToolTipConverterProperty, value); }
        }
        /// <summary>
        /// Static header text for generated rows when neither header path is set.
        /// </summary>
        public string ChildHeader {
            get { return (string)GetValue(ChildHeaderProperty); }
            set { SetValue(ChildHeaderProperty, value); }
        }
        /// <summary>
        /// All five properties default to null, which disables the corresponding binding or header
        /// for generated rows.
        /// </summary>
        public static readonly DependencyProperty ChildPropertyNameMemberPathProperty = DependencyProperty.Register("ChildPropertyNameMemberPath",
                                                                                                                    typeof(string),
                                                                                                                    typeof(NameValuePropertyGridItem),
                                                                                                                    new UIPropertyMetadata(null));
        public static readonly DependencyProperty ChildSourceMemberPathProperty = DependencyProperty.Register("ChildSourceMemberPath",
                                                                                                              typeof(string),
                                                                                                              typeof(NameValuePropertyGridItem),
                                                                                                              new UIPropertyMetadata(null));
        public static readonly DependencyProperty ChildContentToolTipMemberPathProperty = DependencyProperty.Register("ChildContentToolTipMemberPath",
                                                                                                                      typeof(string),
                                                                                                                      typeof(NameValuePropertyGridItem),
                                                                                                                      new UIPropertyMetadata(null));
        public static readonly DependencyProperty ChildContentToolTipConverterProperty = DependencyProperty.Register("ChildContentToolTipConverter",
                                                                                                                      typeof(IValueConverter),
                                                                                                                      typeof(NameValuePropertyGridItem),
                                                                                                                      new UIPropertyMetadata(null));
        public static readonly DependencyProperty ChildHeaderProperty = DependencyProperty.Register("ChildHeader",
                                                                                                    typeof(string),
                                                                                                    typeof(BaseEnumerablePropertyGridItem),
                                                                                                    new UIPropertyMetadata(null));
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Text;
using BelteDex.Controls.Automation.Peers;
using BelteDex.Controls.Data;
using ContentControl = System.Windows.Controls.ContentControl;

namespace BelteDex.Controls
{
    public class MultiSelectComboBox : MultiSelector
    {



        #region Constructors
        static MultiSelectComboBox()
        {
            // Bound two-way by default, and coerced so that a true value set before the control is
            // loaded reads as false until the Loaded handler coerces it again.
            IsDropDownOpenProperty = DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(MultiSelectComboBox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnIsDropDownOpenChanged), new CoerceValueCallback(CoerceIsDropDownOpen)));
            // Read once when the type is initialized; for example, a primary screen 1080 pixels
            // high gives a default of 360.
            MaxDropDownHeightProperty = DependencyProperty.Register("MaxDropDownHeight", typeof(double), typeof(MultiSelectComboBox), new FrameworkPropertyMetadata(SystemParameters.PrimaryScreenHeight / 3.0d));

            SelectedTextPropertyKey = DependencyProperty.RegisterReadOnly("SelectedText", typeof(string), typeof(MultiSelectComboBox),
                    new FrameworkPropertyMetadata(string.Empty));

            SelectedTextProperty = SelectedTextPropertyKey.DependencyProperty;

            SelectedItemsProperty = DependencyProperty.Register("SelectedItems", typeof(IList), typeof(MultiSelectComboBox), new FrameworkPropertyMetadata(new List<object>(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemsChanged));

            SelectedValuesProperty = DependencyProperty.Register("SelectedValues", typeof(IList), typeof(MultiSelectComboBox), new FrameworkPropertyMetadata(new List<object>(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedValuesChanged));

            // Makes the theme style keyed by this type apply, rather than the MultiSelector style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MultiSelectComboBox), new FrameworkPropertyMetadata(typeof(MultiSelectComboBox)));

            EventManager.RegisterClassHandler(typeof(MultiSelectComboBox), Mouse.LostMouseCaptureEvent, new MouseEventHandler(OnLostMouseCapture));
            // handledEventsToo is true, so this handler still runs when a child has already marked
            // the mouse-down as handled.
            EventManager.RegisterClassHandler(typeof(MultiSelectComboBox), Mouse.MouseDownEvent, new MouseButtonEventHandler(OnMouseButtonDown), true);
        }

        public MultiSelectComboBox()
        {
            // MultiSelector selects one item unless told otherwise, and then refuses additions to
            // its SelectedItems.
            CanSelectMultipleItems = true;
            // Each instance gets lists of its own; the metadata default is one list shared by all.
            SetCurrentValue(SelectedItemsProperty, new List<object>());
            SetCurrentValue(SelectedValuesProperty, new List<object>());
        }
#endregion
        /// <summary>
        /// Each flag below uses its own single-bit mask (1, 2, 4) as the BitVector32 index, so the
        /// flags never overlap; another flag would take the next power of two, 8.
        /// </summary>
        private BitVector32 _cacheValid = new BitVector32(0);
        #region Private Properties And Methods
        /// <summary>
        /// selected items are updated when items is set.
        /// when item is changed, we don't want to get values again.
        /// </summary>
        private bool IsInItemsPropertyChangedMode
        {
            get { return _cacheValid[1]; }
            set { _cacheValid[1] = value; }
        }

        /// <summary>
        /// selected values are updated when values is set.
        /// when value is changed, we don't want to get items again.
        /// </summary>
        private bool IsInValuesPropertyChangedMode
        {
            get { return _cacheValid[2]; }
            set { _cacheValid[2] = value; }
        }

        /// <summary>
        /// When SelectedItems or SelectedValues are updated in OnSelectionChanged,
        /// we don't want to sync again.
        /// </summary>
        private bool IsInOnSelectionChanged
        {
            get { return _cacheValid[4]; }
            set { _cacheValid[4] = value; }
        }

        #endregion
        #region Properties
        #region IsDropDownOpen

        public static readonly DependencyProperty IsDropDownOpenProperty;

        /// <summary> Determines whether dropdown is opened or closed. </summary>
        [Bindable(true), Category("Appearance"), Browsable(false)]
        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        #endregion IsDropDownOpen
        #region DropDown Height

        public static readonly DependencyProperty MaxDropDownHeightProperty;
        /// <summary> Gets or sets the MaxHeight for drop down. </summary>
        //The MaxHeight property is bindable 
        [Bindable(true), Category("Layout"), TypeConverter(typeof(LengthConverter))]
        public double MaxDropDownHeight
        {
            get { return (double)GetValue(MaxDropDownHeightProperty); }
            set { SetValue(MaxDropDownHeightProperty, value); }
        }
        #endregion DropDown Height
        #region SelectedItems
        /// <summary>
        /// Overrides the base class field. We can't make the original one bindable.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty;

        /// <summary>
        /// SelectedItems property contains all selected items and its values is sorted by
        /// the sequence user selects it.
        /// This property is TwoWay bindable.
        /// </summary>
        [Category("Behavior"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true, BindingDirection.TwoWay)]
        public new IList SelectedItems
        {
            get
            {
                return (IList)GetValue(SelectedItemsProperty);
            }
            set
            {
                SetValue(SelectedItemsProperty, value);
            }
        }
        /// <summary>
        /// Set SelectedItems.
        /// No need to check whether selected items has been changed.
        /// Because SelectedItems is a normal collection type, it does't has any change notification.
        /// So we just add all of the item.
        /// </summary>
        /// <param name="values"></param>
        private void SelectItems(IList values)
        {
            // With no items, the list is ignored and the current selection is left unchanged.
            if (ContainItems)
            {
                // avoid calling interface function SelectedItems.Clear
                base.UnselectAll();


                // Each Add raises OnSelectionChanged. That handler copies the item's value into
                // SelectedValues, but it leaves SelectedItems alone while
                // IsInItemsPropertyChangedMode is set.
                foreach (object item in values)
                {
                    //Add will trigger selection changed
                    base.SelectedItems.Add(item);
                }
            }
        }
        #endregion SelectedItems
        #region SelectedValues
        /// <summary>
        /// SelectedValues property contains all selected items' path defined by SelectedValuePath
        /// and its values is sorted by the sequence user selects it.
        /// This property is TwoWay bindable.
        /// </summary>
        public static readonly DependencyProperty SelectedValuesProperty;

        /// <summary>
        /// Gets or sets values of SelectedValuePath's properties
        /// </summary>
        [Category("Behavior"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true, BindingDirection.TwoWay)]
        public IList SelectedValues
        {
            get
            {
                return (IList)GetValue(SelectedValuesProperty);
            }
            set
            {
                SetValue(SelectedValuesProperty, value);
            }
        }
        protected bool ContainItems
        {
            get
            {
                //We don't use Items.Count cause items collection may be null.
                return HasItems || (Items != null && Items.Count > 0);
            }
        }
        /// <summary>
        /// Set selected value
        /// </summary>
        /// <param name="values"></param>
        private void SelectValues(IList values)
        {
            //we cannot just add values to SelectedValues
            //because SelectedValues will maintain the item sequence that users selected.
            base.UnselectAll();

            //if no items or no values (a null list selects nothing), return
            if (ContainItems && values != null && values.Count > 0)
            {
                object objVal;
                string path = base.SelectedValuePath;
                IList selectedItems = base.SelectedItems;

                //enumerate
                foreach (object eachItem in Items)
                {
                    //get item value;
                    objVal = DataBinder.GetPropertyValue(eachItem, path);
                    // Matching uses Contains, so values are compared by Equals. Every item whose
                    // value matches is selected, in the order of Items rather than the order of
                    // the values.
                    if (values.Contains(objVal))
                    {
                        selectedItems.Add(eachItem);
                    }
                }
            }
        }

        #endregion SelectedValues
        #region HandlesScrolling

        /// <summary>
        /// Returning true tells a ScrollViewer in the template to leave keyboard scrolling to this
        /// control.
        /// </summary>
        protected override bool HandlesScrolling { get { return true; } }


        #endregion HandlesScrolling
        #region SelectedText

        public static readonly DependencyProperty SelectedTextProperty;
        private static readonly DependencyPropertyKey SelectedTextPropertyKey;

        /// <summary>
        /// <see cref="DependencyProperty"/> for <see cref="SelectedText"/> property.
        /// </summary>

        /// <summary>
        /// Gets the text shown in the editable part of the 
        /// <see cref="ComboBox"/> control. This is a dependency property.
        /// </summary>
        public string SelectedText
        {
            get
            {
                return (string)GetValue(SelectedTextProperty);
            }
            private set
            {
                // The public property is read-only, so it is written only through the private key.
                SetValue(SelectedTextPropertyKey, value);
            }
        }

        #endregion SelectedText
        #region IUIAutomationItemContainerProvider Overide
        /**UIAutomation override. */
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // A ComboBoxItem given as an item is used as its own container; any other item is
            // wrapped in the ComboBoxItem created below.
            return item is ComboBoxItem;
        }
        #endregion IUIAutomationItemContainerProvider Overide
        #region IUIAutomationPeerProvider overrides
        /**UIAutomation override. */
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new MultiSelectComboBoxAutomationPeer(this);
        }

        #endregion IUIAutomationPeerProvider overrides
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            // A Separator is wrapped in a ComboBoxItem, and its content is stretched across the
            // full width.
            if (item is System.Windows.Controls.Separator)
                PrepareContainer(element as Control);
        }

        internal static void PrepareContainer(Control container)
        {
            if (container != null)
                container.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }
        #endregion Properties
        #region Event Handling
        #region SelectedItems changes

        /// <summary>
        /// When items is set, update selected values.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //the SelectedValues is a TwoWay mode dependency property,
            //but its inner value maybe is a ObservableCollection type value,
            //So this event maybe will fire multi-times
            //1)when SelectedValues is set
            //2)when user changes selection
            //3)when its inner value (which is ObservableCollection) has changed

            //The orders of SelectedValues and SelectedItems changing are different,
            //They are undeterminied with each other.
            //So, we should use some flag to skip the second called event

            MultiSelectComboBox control = d as MultiSelectComboBox;
            // A change made by OnSelectionChanged's own write-back is skipped, so the two lists do
            // not resync each other in a loop.
            if (control != null && !control.IsInOnSelectionChanged)
            {
                // This flag keeps OnSelectionChanged from writing back into the list that is being
                // read here.
                control.IsInItemsPropertyChangedMode = true;
                control.SelectItems(e.NewValue as IList);
                control.IsInItemsPropertyChangedMode = false;
            }
        }
        #endregion
        #region SelectedValuePath changes

        /// <summary>
        /// When value is changed, update selected items.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnSelectedValuesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //the SelectedValues is a TwoWay mode dependency property,
            //but its inner value maybe is a ObservableCollection type value,
            //So this event maybe will fire multi-times
            //1)when SelectedValues is set
            //2)when user changes selection
            //3)when its inner value (which is ObservableCollection) has changed

            //The orders of SelectedValues and SelectedItems changing are different,
            //They are undeterminied with each other.
            //So, we should use some flag to skip the second called event

            MultiSelectComboBox control = d as MultiSelectComboBox;
            if (!control.IsInOnSelectionChanged)
            {
                // This flag keeps OnSelectionChanged from editing the values list that is being
                // read here, while SelectedItems is still updated.
                control.IsInValuesPropertyChangedMode = true;
                control.SelectValues(e.NewValue as IList);
                control.IsInValuesPropertyChangedMode = false;
            }
        }
        #endregion
        protected override DependencyObject GetContainerForItemOverride()
        {
            //the logical items will be added C# code
            //the logical tree will contain
            //1)combobox item
            //2).all logical items

            return new ComboBoxItem();
        }
        #region Selection changes

        /// <summary>
        /// Maintains SelectedText and SelectedValues's state.
        /// </summary>
        private void UpdateSelectionBoxItem()
        {
            StringBuilder txt = new StringBuilder();
            string str;
            string path = DisplayMemberPath;

            // The text follows the order of SelectedItems. For example, Red then Blue gives "Red,
            // Blue".
            foreach (object item in SelectedItems)
            {
                if (!string.IsNullOrEmpty(path))
                {
                    str = DataBinder.Eval(item, path).ToString();
                }
                else
                {
                    // Without DisplayMemberPath, the text is read from the item's generated
                    // container. An item with no container yields an empty string and is left out.
                    str = ExtractString(ItemContainerGenerator.ContainerFromItem(item));
                }

                // Empty texts are skipped, so no doubled ", " separators appear.
                if (!string.IsNullOrEmpty(str))
                {
                    if (txt.Length > 0)
                        txt.Append(", ");
                    txt.Append(str);
                }
            }

            SelectedText = txt.ToString();
        }

        private static string ExtractString(DependencyObject d)
        {
            string s = string.Empty;

            TextBlock text = d as TextBlock;
            if (text != null)
            {
                return text.Text;
            }


            Visual v = d as Visual;
            if (v != null)
            {
                int count = VisualTreeHelper.GetChildrenCount(v);
                for (int i = 0; i < count; i++)
                {
                    // Text from nested TextBlocks is joined depth-first with no separator; for
                    // example, "A" and "B" give "AB".
                    s += ExtractString(VisualTreeHelper.GetChild(v, i));
                }
                return s;
            }

            return s;
        }

        #endregion
        #region IsDropDownOpen

        /// <summary>
        /// Whenever the IsDropDownOpen property changes we need to open/close the popup.
        /// </summary>
        private static void OnIsDropDownOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MultiSelectComboBox uiceBase = (MultiSelectComboBox)d;
            bool newValue = (bool)e.NewValue;
            // A property-changed callback only runs on a real change, so the old state is always
            // the inverse of the new one.
            bool valueChange = !newValue;

            // Raise automation event if required
            MultiSelectComboBoxAutomationPeer peer = UIElementAutomationPeer.FromElement(uiceBase) as MultiSelectComboBoxAutomationPeer;
            if (peer != null)
            {
                peer.RaiseExpandCollapseAutomationEvent(valueChange, newValue);
            }

            if (newValue)
            {
                // SubTree capture lets clicks inside the popup reach its items, while clicks
                // outside are routed here with this control as OriginalSource.
                Mouse.Capture(uiceBase, CaptureMode.SubTree);
                uiceBase.OnDropDownOpened(new RoutedEventArgs());
            }
            else
            {
                // Releases capture only when this control holds it, so capture held by another
                // element is left alone.
                if (uiceBase.HasCapture)
                    Mouse.Capture(null);

                //ComboBox.OnDropDownClosedThunk set _dropdownPopup to null
                //when the popup is closed, events will not be fired.
                //Here check the _dropdownPopup has been closed or not.

                //.Net4.0
                //OnDropDownOpened and OnDropDownClosed can be updated by overriding.


                //.Net3.5
                //ComboBox problems with ItemsSource, ItemTemplate and ItemContainerStyle, and with mouse
                //capture keeping entered text from being committed, need the work around below.

                if (uiceBase._dropDownPopup == null) //work around
                    uiceBase.OnDropDownClosed(new RoutedEventArgs());
            }

            // If IsDropDownOpen change on Popup side, the IsOpen value will be coerced only
            // if the Popup becomes visible in which case style and template might not be applied yet.
            // Force a CoerceValue here to handle this case.
            uiceBase.CoerceValue(System.Windows.Controls.ToolTipService.IsEnabledProperty);
        }


        private static object CoerceIsDropDownOpen(DependencyObject d, object value)
        {
            // Want to open drop-down only when fully loaded.
            if ((bool)value)
            {
                MultiSelectComboBox uiceBase = (MultiSelectComboBox)d;

                // Opening is deferred instead of refused. The base value stays true, so the later
                // CoerceValue yields true.
                if (!uiceBase.IsLoaded)
                {
                    // Loaded event handler will call CoerceValue.
                    uiceBase.RegisterToOpenOnLoad();
                    return false;
                }
            }

            return value;
        }
        #endregion IsDropDownOpen
        #region ApplyTemplate
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Unhooks the previous popup before the template replaces it, so an old popup cannot
            // raise DropDownClosed for this control.
            if (_dropDownPopup != null)
                _dropDownPopup.Closed -= new EventHandler(OnPopupClosed);

            _dropDownPopup = GetTemplateChild("PART_Popup") as Popup;

            // Remember the popup content so that we can raise droped down event when it is opened beneath us.
            if (_dropDownPopup != null)
                _dropDownPopup.Closed += new EventHandler(OnPopupClosed);

            // Rebuilds the text once the new template is applied, since the displayed text can
            // depend on the generated containers.
            UpdateSelectionBoxItem();
        }
        #endregion ApplyTemplate
        #region Override

        /// <summary>
        /// Subclassers can override this method.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // The default code in the base class was doing nothing important,
            // since it didn't know what this UIC
            // was going to do with this info. Since now we know, it can actually
            // do something useful.
            base.OnSelectionChanged(e);

            // These are this control's bindable lists, not base.SelectedItems; OnSelectionChanged
            // edits them in place.
            IList selectedItems = SelectedItems;
            // A null SelectedValues, e.g. bound to a null source, gets a new list that is written
            // back below.
            IList selectedValues = SelectedValues ?? new List<object>();
            object selectedValue;


            // Removals are applied before additions, so an item that is both deselected and
            // reselected ends up at the end of the list.
            foreach (object item in e.RemovedItems)
            {
                //no need to check here, its got it
                if (!IsInItemsPropertyChangedMode && selectedItems.Contains(item))
                {
                    selectedItems.Remove(item);
                }


                if (!IsInValuesPropertyChangedMode)
                {
                    //get item value;
                    if (string.IsNullOrWhiteSpace(SelectedValuePath))
                    {
                        // With no SelectedValuePath, the value is the Content of an item that is a
                        // ComboBoxItem, else the item itself.
                        selectedValue = item is ComboBoxItem comboBoxItem ? comboBoxItem.Content : item;
                    }
                    else
                    {
                        selectedValue = DataBinder.Eval(
                            item, SelectedValuePath);
                    }


                    //no need to check here, its got it
                    if (selectedValues.Contains(selectedValue))
                    {
                        selectedValues.Remove(selectedValue);
                    }
                }
            }

            foreach (object item in e.AddedItems)
            {
                // The Contains check keeps duplicates out, and new items are appended, so the list
                // keeps the order in which the user ticked them.
                if (!IsInItemsPropertyChangedMode && !selectedItems.Contains(item))
                {
                    selectedItems.Add(item);
                }

                if (!IsInValuesPropertyChangedMode)
                {
                    //get item value;
                    if (string.IsNullOrWhiteSpace(SelectedValuePath))
                    {
                        selectedValue = item is ComboBoxItem comboBoxItem ? comboBoxItem.Content : item;
                    }
                    else
                    {
                        selectedValue = DataBinder.Eval(
                            item,
                            SelectedValuePath);
                    }

                    // fix bug when items have duplicate selectedvalues
                    if (!selectedValues.Contains(selectedValue))
                    {
                        selectedValues.Add(selectedValue);
                    }
                }
            }

            //once updated values here, skip the SelectedItems and SelectedValue changed event.
            IsInOnSelectionChanged = true;



            //if selectedItems is not observable, set value to it will
            //not trigger SelectedItems's changed event.
            //So, we should manually set value to it.
            if (!IsInItemsPropertyChangedMode && !(selectedItems is INotifyCollectionChanged))
                SelectedItems = selectedItems;

            // While IsInOnSelectionChanged is set, any change callback raised by these assignments
            // leaves the selection untouched.
            if (!IsInValuesPropertyChangedMode && !(selectedValues is INotifyCollectionChanged))
                SelectedValues = selectedValues;


            // Cleared before the text is rebuilt, so later external changes to SelectedItems or
            // SelectedValues sync again.
            IsInOnSelectionChanged = false;


            UpdateSelectionBoxItem();
        }


        #endregion override
        #region Mouse

        #region LostMouseCapture

        /// <summary>
        /// Explicitly check explicitly captured elements
        /// </summary>
        private static void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            MultiSelectComboBox uiceBase = (MultiSelectComboBox)sender;

            // Reacts only when capture has moved away from this control; while the control still
            // holds capture, nothing closes.
            if (Mouse.Captured != uiceBase)
            {
                if (e.OriginalSource == uiceBase)
                {
                    // if the uiceBase lost mouse capture and the new element capturing the mouse is
                    // not a child of the uiceBase then we will move forward with the
                    // closure of the uiceBase. Otherwise the drop down will stay open.
                    if ((Mouse.Captured == null) || !IsDescendant(uiceBase, Mouse.Captured as DependencyObject))
                    {
                        uiceBase.Close();
                        return;
                    }
                }
                else if (IsDescendant(uiceBase, e.OriginalSource as DependencyObject))
                {
                    // GetCapture returns zero when no window on this thread holds the Win32
                    // capture. The mouse capture is taken back only while the drop-down is open
                    // and nothing holds capture at either level.
                    if (uiceBase.IsDropDownOpen && (Mouse.Captured == null) && (GetCapture() == IntPtr.Zero))
                    {
                        // it seems we received a lost mouse capture but are unable to completely remove the mouse capture because it
                        // cannot be claimed by another element in the logical tree.  this scenario may happen when you have the
                        // mouse capture and place or grab another app's window on top of this UIC.  so we need to explicitly detect
                        // that the mouse is still over the UIC.  we will regain mouse capture to match expected behavior of ComboBox UIC.
                        Mouse.Capture(uiceBase, CaptureMode.SubTree);
                        e.Handled = true;
                        return;
                    }
                }
                else
                {
                    // Capture lost by an element outside this control closes the drop-down.
                    uiceBase.Close();
                }
            }
        }
        #endregion LostMouseCapture
        #region MouseDown

        private static void OnMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            MultiSelectComboBox uiceBase = (MultiSelectComboBox)sender;

            // Always mark event as handled. If the source is ComboBox itself make sure to capture the mouse so
            // that the ComboBox can receive MouseUp even if it occurs outside its window.
            e.Handled = true;


            // With SubTree capture held, a click outside the control arrives with the control
            // itself as OriginalSource, so that click closes the drop-down.
            if ((Mouse.Captured == uiceBase) && e.OriginalSource == uiceBase)
                uiceBase.Close();
        }
        #endregion Mouse
        #endregion
        #region Private Methods
        private void Close()
        {
            // Only close if IsDropDownOpen=False was not set explicitly
            if (IsDropDownOpen)
            {
                ClearValue(IsDropDownOpenProperty); // clears out the OR'd value
                // if IsOpen is still True the binding is still around, so set it back to false
                if (IsDropDownOpen)
                    IsDropDownOpen = false;
            }
        }
        /// <summary>
        /// The node itself counts as a descendant. The walk moves from a Popup to its Parent, or to
        /// its PlacementTarget when it has no Parent, so elements inside the drop-down's separate
        /// visual tree still count as inside the control. A null node gives false.
        /// </summary>
        internal static bool IsDescendant(DependencyObject reference, DependencyObject node)
        {
            DependencyObject g = node;

            while (g != null)
            {
                if (g == reference)
                {
                    return true;
                }

                Popup popup = g as Popup;

                // Move up the visual tree
                if (popup != null)
                {
                    g = popup.Parent;
                    if (g == null)
                        g = popup.PlacementTarget;
                }
                else
                {
                    g = FindParent(g);
                }
            }

            return false;
        }
        /// <summary>
        /// FindParent - given a dependency object, walks the logical tree and returns the parent
        /// </summary>
        internal static DependencyObject FindParent(DependencyObject o)
        {
            // a dependency object can have two types of parents:
            // visual or logical. the only type of parent we
            // are concerned with is a visual one. so, we'll
            // use the visual tree walker to locate the visual parent.
            DependencyObject retVal = o as Visual;
            if (retVal == null)
            {
                retVal = o as Visual3D;
            }

            if (retVal == null)
            {
                ContentElement contentElement = o as ContentElement;
                if (contentElement != null)
                {
                    o = ContentOperations.GetParent(contentElement);
                    if (o != null)
                        return o;
                    FrameworkContentElement fce = contentElement as FrameworkContentElement;
                    if (fce != null)
                        return fce.Parent;
                }
            }
            else
            {
                retVal = VisualTreeHelper.GetParent(retVal);
            }

            if (retVal != null)
                return retVal;

            if (o is FrameworkElement)
                return ((FrameworkElement)o).Parent;

            // return the visual root's visual parent since we are at the top of the visual tree
            return null;
        }
        private void OnPopupClosed(object source, EventArgs e)
        {
            // Raises DropDownClosed when the template's popup actually closes. When there is no
            // popup, OnIsDropDownOpenChanged raises it instead.
            OnDropDownClosed(new RoutedEventArgs());
        }
        #endregion Private Methods
        #region Events
        #region DropDownOpened
        public event RoutedEventHandler DropDownOpened;
        protected virtual void OnDropDownClosed(RoutedEventArgs e)
        {
            if (DropDownClosed != null)
                DropDownClosed(this, e);
        }
        #endregion DropDownOpened
        #region DropDownClosed
        public event RoutedEventHandler DropDownClosed;
        protected virtual void OnDropDownOpened(RoutedEventArgs e)
        {
            if (DropDownOpened != null)
                DropDownOpened(this, e);
        }

        #endregion DropDownClosed
        #endregion Events
        #region Helper Properties and Functions
        private bool HasCapture { get { return Mouse.Captured == this; } }

        void RegisterToOpenOnLoad()
        {
            Loaded += new RoutedEventHandler(OpenOnLoad);
        }

        void OpenOnLoad(object sender, RoutedEventArgs e)
        {
            // Input priority lets the loading pass finish before the coercion runs again.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input,
                new System.Threading.ThreadStart(delegate
                {
                    CoerceValue(IsDropDownOpenProperty);
                }));
        }

        #endregion        #region DllImports



        /// <summary>
        /// The Win32 GetCapture call returns the handle of the window that holds mouse capture on
        /// the calling thread, or zero when none does.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetCapture", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetCapture();

        #endregion DllImports
        private Popup _dropDownPopup;
    }


}

/*
 * Holds the state behind one report filter editor. The filter type chooses which ReportFilter
 * subclass is created, and the source type decides whether the property or device-log fields are
 * visible. Two reflection-driven pickers let the user build a container property path or choose an
 * enum member. A pick is copied out only when its command runs: ApplyProperty writes PropertyName,
 * and ApplyEnumValue writes the chosen enum value into a numeric filter. Every reaction is a
 * subscription set up in the constructor, which finally selects ContainerBase as the default
 * container type so that a property list exists.
 */
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class ReportFilterModel : ReactiveObject
    {
        private ReportFilterType _type;
        private ReportDataSourceType _sourceType;
        private ReportLogSourceElement _logElement;
        private ReportFilter _filter;

        private PropertyListModel _containerPropertyList;
        private string _selectedContainerType;

        /// <summary>
        /// Name and numeric value pairs for the selected enum type; null until an enum type name
        /// resolves.
        /// </summary>
        private List<Pair<string, double>> _enumValueList;
        private double _selectedEnumValue;

        /// <summary>
        /// Both start collapsed rather than at the Visibility default of Visible, so no extra field
        /// shows before SourceType is handled.
        /// </summary>
        private Visibility _propertyFieldVisible = Visibility.Collapsed; 
        private Visibility _deviceLogFieldVisible = Visibility.Collapsed;

        /// <summary>
        /// Starts empty rather than null and changes only when ApplyProperty runs with a property
        /// list present.
        /// </summary>
        private string _propertyName = string.Empty;
        private string _selectedEnumType = string.Empty;

        public ReportFilterModel()
        {
            // Each Type change replaces Filter with a new, empty filter, so values entered for the
            // previous type are dropped; a type not listed leaves Filter unchanged. Date filters
            // start in local time.
            RxHelpers.SubscribeEx(this.WhenAnyValue(t => t.Type), (t) =>
            {
                switch (t)
                {
                    case ReportFilterType.Numeric:
                        Filter = new ReportNumericFilter();
                        break;
                    case ReportFilterType.String:
                        Filter = new ReportStringFilter();
                        break;
                    case ReportFilterType.DateTime:
                        Filter = new ReportDateFilter { IsLocalTime = true };
                        break;
                    case ReportFilterType.TimeSpan:
                        Filter = new ReportTimeSpanFilter();
                        break;
                }
            });

            RxHelpers.SubscribeEx(this.WhenAnyValue(t => t.SelectedContainerType), (t) =>
            {
                // Empty names and names Type.GetType cannot resolve are ignored, keeping the
                // previous property list.
                if (string.IsNullOrEmpty(t)) return;

                Type type = System.Type.GetType(t);

                if (type == null) return;

                ContainerPropertyList = new PropertyListModel(type);
            });

            RxHelpers.SubscribeEx(this.WhenAnyValue(t => t.SelectedEnumType), (t) =>
            {
                // As with container types, an empty or unresolvable name leaves the previous
                // EnumValueList in place.
                if (string.IsNullOrEmpty(t)) return;

                Type type = System.Type.GetType(t);

                if (type == null) return;

                // An enum's GetFields also returns the instance field value__, which holds the
                // underlying value, so it is excluded. Members are sorted by name and their raw
                // constants converted to double; e.g. members B = 1 and A = 2 give (A, 2), (B, 1).
                EnumValueList = type.GetFields()
                                .Where(f => !f.Name.Equals("value__"))
                                .OrderBy(f => f.Name)
                                .Select(f => new Pair<string, double>(f.Name, Convert.ToDouble(f.GetRawConstantValue()))).ToList();
            });

            // ContainerProperty and PropertySort both need the property field, only DeviceLog
            // shows the device-log field, and every other source hides both.
            RxHelpers.SubscribeEx(this.WhenAnyValue(t => t.SourceType), (t) =>
            {
                if (t ==  ReportDataSourceType.ContainerProperty || t == ReportDataSourceType.PropertySort)
                    PropertyFieldVisible = Visibility.Visible;
                else
                    PropertyFieldVisible = Visibility.Collapsed;

                if (t == ReportDataSourceType.DeviceLog)
                    DeviceLogFieldVisible = Visibility.Visible;
                else
                    DeviceLogFieldVisible = Visibility.Collapsed;
            });

            ApplyProperty = ReactiveCommand.Create(() =>
            {
                if (ContainerPropertyList != null)
                    PropertyName = ContainerPropertyList.CreateString();
            });

            // Only a numeric filter takes the enum value; for any other filter type, and while
            // Filter is null, the command does nothing.
            ApplyEnumValue = ReactiveCommand.Create(() =>
            {
                var valueFilter = Filter as ReportNumericFilter;

                if (valueFilter != null)
                    valueFilter.Value = SelectedEnumValue;
            });

            // Set after the subscriptions are wired, so that the change is observed and the
            // ContainerBase property list is built.
            SelectedContainerType = typeof(ContainerBase).AssemblyQualifiedName;
        }

        public ReportFilterType Type
        {
            get { return _type; }
            set { this.RaiseAndSetIfChanged(ref _type, value); }
        }

        public ReportDataSourceType SourceType
        {
            get { return _sourceType; }
            set { this.RaiseAndSetIfChanged(ref _sourceType, value); }
        }

        public Visibility PropertyFieldVisible
        {
            get { return _propertyFieldVisible; }
            set { this.RaiseAndSetIfChanged(ref _propertyFieldVisible, value); }
        }

        public Visibility DeviceLogFieldVisible
        {
            get { return _deviceLogFieldVisible; }
            set { this.RaiseAndSetIfChanged(ref _deviceLogFieldVisible, value); }
        }

        public string PropertyName
        {
            get { return _propertyName; }
            set { this.RaiseAndSetIfChanged(ref _propertyName, value); }
        }

        public ReportLogSourceElement LogElement
        {
            get { return _logElement; }
            set { this.RaiseAndSetIfChanged(ref _logElement, value); }
        }

        public ReportFilter Filter
        {
            get { return _filter; }
            set { this.RaiseAndSetIfChanged(ref _filter, value); }
        }

        public PropertyListModel ContainerPropertyList
        {
            get { return _containerPropertyList; }
            set { this.RaiseAndSetIfChanged(ref _containerPropertyList, value); }
        }

        public string SelectedContainerType
        {
            get { return _selectedContainerType; }
            set { this.RaiseAndSetIfChanged(ref _selectedContainerType, value); }
        }
        public string SelectedEnumType
        {
            get { return _selectedEnumType; }
            set { this.RaiseAndSetIfChanged(ref _selectedEnumType, value); }
        }

        public List<Pair<string, double>> EnumValueList
        {
            get { return _enumValueList; }
            set { this.RaiseAndSetIfChanged(ref _enumValueList, value); }
        }

        public double SelectedEnumValue
        {
            get { return _selectedEnumValue; }
            set { this.RaiseAndSetIfChanged(ref _selectedEnumValue, value); }
        }
        /// <summary>
        /// Filled only when ApplyProperty runs with a property list, by copying the list's string
        /// into PropertyName.
        /// </summary>
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> ApplyProperty { get; private set; }
        /// <summary>
        /// Copies SelectedEnumValue into Value, but only when Filter is a ReportNumericFilter.
        /// </summary>
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> ApplyEnumValue { get; private set; }
    }
}

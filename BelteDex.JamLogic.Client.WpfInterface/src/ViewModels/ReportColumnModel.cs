/*
 * Keeps a report column's editable settings in step with the report column object it wraps: its
 * data source type, grouping, link keys and filters. Initialize subscribes to Type, GroupingType
 * and the three link flags, so that changing a property rewrites the wrapped Column and the
 * related view-model state. AssignExistingColumn loads a saved column into the properties and
 * filters, and ReconstructFilters writes the edited filter list back into the column's data
 * source. The title and data subclasses differ only in how they create or receive the Column and
 * in the order of those two calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BelteDex.JamLogic.Model.Containers;
using ReactiveUI;
using BelteDex.Utilities;
using System.Reactive;
using System.Diagnostics;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Tab;
using System.Windows.Media.Animation;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Base view model for one report column; Column is the object being edited, and every other
    /// property is either mirrored into it or derived from it.
    /// </summary>
    public abstract class ReportColumnModel : ReactiveObject
    {
        /// <summary>
        /// Rebuilt wholesale by AssignExistingColumn, so bindings must follow the Filters property
        /// rather than hold this instance.
        /// </summary>
        ObservableCollection<ReportFilterModel> _filters = new ObservableCollection<ReportFilterModel>();
        ReportDataSourceType _type;
        ReportFilterModel _selectedFilter;
        ReportDataSourceModel _dataSource;
        bool _linkContainerId;
        bool _linkEnterpriseId;
        bool _linkDateTime;
        ReportGroupingType _groupingType;
        /// <summary>
        /// Filled by the Type subscription, so it stays null until Type first emits.
        /// </summary>
        List<ReportDataSourceOperation> _availableOperation;

        /// <summary>
        /// Must run before any property change that should reach Column; WhenAnyValue emits the
        /// current Type and GroupingType at once, so the handlers run here on the initial values.
        /// </summary>
        protected void Initialize(ReportEditorViewModel vm)
        {
            // Each type branch swaps in a matching data source model and presets LinkKeys; the
            // link booleans are then re-read from LinkKeys at the end of this handler.
            this.WhenAnyValue(t => t.Type).SubscribeEx(
                t =>
                {
                    // These casts are non-null only for title columns, so the grouping adjustments
                    // below leave data columns alone.
                    var titleColumn = Column as ReportTitleColumn;
                    var titleModel = this as ReportTitleColumnModel;

                    if (t == ReportDataSourceType.ContainerProperty)
                    {
                        DataSource = new ReportDataSourceContainerModel() { Column = Column };

                        // When Column is still null, for example while AssignExistingColumn sets
                        // Type before assigning Column, LinkKeys is not touched, so a loaded
                        // column keeps its saved links.
                        if (Column != null)
                            Column.LinkKeys = ReportLinkKeys.ContainerIdEnterpriseId;
                    }
                    else if (t == ReportDataSourceType.DeviceLog)
                    {
                        DataSource = new ReportDataSourceDeviceLogModel() { Column = Column };

                        if (Column != null)
                        {
                            Column.LinkKeys = ReportLinkKeys.ContainerIdDateTime;

                            //If there is a date and time column, use date time link.
                            if (vm.TitleColumns.Any(d => d.Type == ReportDataSourceType.Time))
                                Column.DateLinkModeCompare = ReportDateLinkModeCompare.DateTimeGroupingUnadjusted;
                        }
                    }
                    else if (t == ReportDataSourceType.ActionLog)
                    {
                        DataSource = new ReportDataSourceActionLogModel() { Column = Column };

                        if (Column != null)
                        {
                            Column.LinkKeys = ReportLinkKeys.ContainerIdEnterpriseIdDateTime;

                            //If there is a date and time column, use date time link.
                            if (vm.TitleColumns.Any(e => e.Type == ReportDataSourceType.Time))
                                Column.DateLinkModeCompare = ReportDateLinkModeCompare.DateTimeGroupingUnadjusted;
                        }
                    }
                    else if (t == ReportDataSourceType.EnterpriseNames)
                    {
                        DataSource = new ReportDataSourceEnterpriseNamesModel() { Column = Column };

                        if (Column != null)
                            Column.LinkKeys = ReportLinkKeys.EnterpriseId;
                    }
                    else if (t == ReportDataSourceType.Time)
                    {
                        DataSource = new ReportDataSourceTimeModel() { Column = Column };

                        if (Column != null)
                        {
                            Column.LinkKeys = ReportLinkKeys.None;

                            if (titleColumn != null && titleModel != null)
                            {
                                // A time title column is forced onto time-range grouping unless
                                // its grouping is already a time range, which would keep its
                                // settings.
                                if (titleColumn.Grouping == null || (titleColumn.Grouping != null && titleColumn.Grouping.Type != ReportGroupingType.TimeRange))
                                    titleModel.GroupingType = ReportGroupingType.TimeRange;
                            }
                        }
                    }
                    else if (t == ReportDataSourceType.Formula)
                    {
                        DataSource = new ReportDataSourceFormulaModel() { Column = Column };

                        if (Column != null)
                        {
                            Column.LinkKeys = ReportLinkKeys.None;
                        }
                    }
                    else if (t == ReportDataSourceType.MaintenanceLog)
                    {
                        DataSource = new ReportDataSourceMaintenanceLogModel() { Column = Column };

                        if (Column != null)
                        {
                            Column.LinkKeys = ReportLinkKeys.ContainerIdDateTime;

                            //If there is a date and time column, use date time link.
                            if (vm.TitleColumns.Any(f => f.Type == ReportDataSourceType.Time))
                                Column.DateLinkModeCompare = ReportDateLinkModeCompare.DateTimeGroupingUnadjusted;
                        }
                    }

                    // Leaving the Time type drops a title column's time-range grouping, because
                    // that grouping is only applied together with Time.
                    if (t != ReportDataSourceType.Time)
                    {
                        if (titleColumn != null && titleModel != null)
                        {
                            if (titleColumn.Grouping != null && titleColumn.Grouping.Type == ReportGroupingType.TimeRange)
                                titleModel.GroupingType = ReportGroupingType.None;
                        }
                    }

                    if (t == ReportDataSourceType.Formula)
                    {
                        // Formula columns offer every operation, sorted by name, including
                        // OffsetMilliseconds.
                        AvailableOperation = Enum.GetValues(typeof(ReportDataSourceOperation)).Cast<ReportDataSourceOperation>().OrderBy(g => g.ToString()).ToList();
                    }
                    else
                    {
                        // All other types get the same name-sorted list without
                        // OffsetMilliseconds.
                        AvailableOperation = Enum.GetValues(typeof(ReportDataSourceOperation)).Cast<ReportDataSourceOperation>().Where(o => o != ReportDataSourceOperation.OffsetMilliseconds).OrderBy(h => h.ToString()).ToList();
                    }

                    // Existing filters are retargeted to the new type rather than cleared.
                    foreach (ReportFilterModel filter in Filters)
                        filter.SourceType = t;

                    if (Column != null)
                    {
                        // Bit 1 is read as the container-id link, bit 2 as enterprise-id and bit 4
                        // as date-time; setting these flags fires the link handlers below, which
                        // set the same bits again and so leave LinkKeys unchanged.
                        LinkContainerId = (((int)Column.LinkKeys) & 1) > 0;
                        LinkEnterpriseId = (((int)Column.LinkKeys) & 2) > 0;
                        LinkDateTime = (((int)Column.LinkKeys) & 4) > 0;
                    }
                });

            // Each change replaces Column.Grouping with a fresh object, so settings of the
            // previous grouping are discarded; while Column is null nothing happens.
            this.WhenAnyValue(t => t.GroupingType).SubscribeEx(t =>
            {
                if (Column == null)
                    return;

                if (t == ReportGroupingType.None)
                    Column.Grouping = null;
                else if (t == ReportGroupingType.Equality)
                    Column.Grouping = new ReportEqualityGrouping();
                else if (t == ReportGroupingType.NumericRange)
                    Column.Grouping = new ReportNumericGrouping();
                else if (t == ReportGroupingType.TimeRange)
                    Column.Grouping = new ReportTimeGrouping { TimeGroupingType = ReportGroupingTimeRangeType.LikeIntervals, TimeRange = new TimeSpan(0, 1, 0, 0) };
                else if (t == ReportGroupingType.DateTime)
                    Column.Grouping = new ReportDateTimeGrouping();
            });

            // ObservableForProperty skips the current value, so this runs only on later changes;
            // it sets or clears the one matching flag and leaves the other LinkKeys bits as they
            // are.
            this.ObservableForProperty(t => t.LinkContainerId, t => t).SubscribeEx(t =>
            {
                if (t)
                    Column.LinkKeys |= ReportLinkKeys.ContainerId;
                else
                    Column.LinkKeys &= ~ReportLinkKeys.ContainerId;
            });

            this.ObservableForProperty(t => t.LinkEnterpriseId, t => t).SubscribeEx(t =>
            {
                if (t)
                    Column.LinkKeys |= ReportLinkKeys.EnterpriseId;
                else
                    Column.LinkKeys &= ~ReportLinkKeys.EnterpriseId;
            });

            this.ObservableForProperty(t => t.LinkDateTime, t => t).SubscribeEx(t =>
            {
                if (t)
                    Column.LinkKeys |= ReportLinkKeys.DateTime;
                else
                    Column.LinkKeys &= ~ReportLinkKeys.DateTime;
            });

            // New filters take the column's current Type as their source type.
            AddFilter = ReactiveCommand.Create(() =>
            {
                Filters.Add(new ReportFilterModel { SourceType = Type });
            });

            DeleteFilter = ReactiveCommand.Create(() =>
            {
                // Removing a selection that is not in the list leaves Filters unchanged.
                Filters.Remove(SelectedFilter);
            });

            // Opens three external help pages in the default browser through shell execution, one
            // after another.
            CustomOutputHelp = ReactiveCommand.Create(() =>
            {
                var psi = new ProcessStartInfo { FileName = "https://msdn.microsoft.com/en-us/library/0c899ak8%28v=vs.110%29.aspx", UseShellExecute = true };
                Process.Start(psi);

                psi = new ProcessStartInfo { FileName = "https://msdn.microsoft.com/en-us/library/8kb3ddd4%28v=vs.110%29.aspx", UseShellExecute = true };
                Process.Start(psi);

                psi = new ProcessStartInfo { FileName = "https://msdn.microsoft.com/en-us/library/ee372287%28v=vs.110%29.aspx", UseShellExecute = true };
                Process.Start(psi);
            });
        }

        /// <summary>
        /// Runs after Initialize, so each assignment here passes through the subscriptions.
        /// </summary>
        protected void AssignExistingColumn(ReportColumnBase column)
        {
            // Type and GroupingType are set while Column is still unassigned, so their handlers
            // cannot overwrite the loaded LinkKeys or Grouping; a column without data keeps the
            // current Type.
            Type = column.Data != null ? column.Data.Type : Type;
            GroupingType = column.Grouping != null ? column.Grouping.Type : ReportGroupingType.None;
            // From here on Column is the loaded object, and later flag changes write into its
            // LinkKeys.
            Column = column;

            if (Column == null || Column.Data == null)
                return;

            // Same bit decoding as in the Type handler; with Column now set, the flag handlers
            // fire but rewrite only the bits already present.
            LinkContainerId = (((int)Column.LinkKeys) & 1) > 0;
            LinkEnterpriseId = (((int)Column.LinkKeys) & 2) > 0;
            LinkDateTime = (((int)Column.LinkKeys) & 4) > 0;

            if (Column.Data.Type == ReportDataSourceType.ContainerProperty)
            {
                // Each stored pair becomes a filter model, with the first element as the property
                // name and the second as the filter and its filter type.
                Filters = new System.Collections.ObjectModel.ObservableCollection<ReportFilterModel>(((ReportDataSourceContainer)Column.Data).Filters.Select(
                    t => new ReportFilterModel { SourceType = Column.Data.Type, Type = t.Second.FilterType, Filter = t.Second, PropertyName = t.First }));
                DataSource = new ReportDataSourceContainerModel() { Data = Column.Data, Column = Column };
            }
            else if (Column.Data.Type == ReportDataSourceType.DeviceLog)
            {
                // Device-log pairs carry a log element instead of a property name.
                Filters = new System.Collections.ObjectModel.ObservableCollection<ReportFilterModel>(((ReportDataSourceDeviceLog)Column.Data).Filters.Select(
                    t => new ReportFilterModel { SourceType = Column.Data.Type, Type = t.Second.FilterType, Filter = t.Second, LogElement = t.First }));
                DataSource = new ReportDataSourceDeviceLogModel() { Data = Column.Data, Column = Column };
            }
            else if (Column.Data.Type == ReportDataSourceType.ActionLog)
            {
                Filters = new System.Collections.ObjectModel.ObservableCollection<ReportFilterModel>(((ReportDataSourceActionLog)Column.Data).Filters.Select(
                    t => new ReportFilterModel { SourceType = Column.Data.Type, Type = t.Second.FilterType, Filter = t.Second, PropertyName = t.First }));
                DataSource = new ReportDataSourceActionLogModel() { Data = Column.Data, Column = Column };
            }
            else if (Column.Data.Type == ReportDataSourceType.EnterpriseNames)
            {
                DataSource = new ReportDataSourceEnterpriseNamesModel() { Data = Column.Data, Column = Column };
            }
            else if (Column.Data.Type == ReportDataSourceType.Formula)
            {
                // Formula columns store plain filters without a key.
                Filters = new System.Collections.ObjectModel.ObservableCollection<ReportFilterModel>(((ReportDataSourceFormula)Column.Data).OutputFilters.Select(
                    t => new ReportFilterModel { SourceType = Column.Data.Type, Type = t.FilterType, Filter = t }));
                DataSource = new ReportDataSourceFormulaModel() { Data = Column.Data, Column = Column };
            }
            else if (Column.Data.Type == ReportDataSourceType.Time)
            {
                DataSource = new ReportDataSourceTimeModel() { Data = Column.Data, Column = Column };
            }
            else if (Column.Data.Type == ReportDataSourceType.MaintenanceLog)
            {
                DataSource = new ReportDataSourceMaintenanceLogModel() { Data = Column.Data, Column = Column };
            }

            // The data source model is rebuilt with Data attached and then initialized;
            // EnterpriseNames, Time and MaintenanceLog load no filters, so Filters keeps its
            // earlier content for them.
            DataSource.Initialize();
        }

        /// <summary>
        /// Inverse of the loading in AssignExistingColumn: replaces the data source's filter list
        /// with one built from Filters, in the same order; types without filters and columns
        /// without data are left unchanged.
        /// </summary>
        public void ReconstructFilters()
        {
            if (Column == null || Column.Data == null)
                return;

            if (Column.Data.Type == ReportDataSourceType.ContainerProperty)
            {
                ((ReportDataSourceContainer)Column.Data).Filters = Filters.Select(t => new Pair<string, ReportFilter>(t.PropertyName, t.Filter)).ToList();
            }
            else if (Column.Data.Type == ReportDataSourceType.DeviceLog)
            {
                ((ReportDataSourceDeviceLog)Column.Data).Filters = Filters.Select(t => new Pair<ReportLogSourceElement, ReportFilter>(t.LogElement, t.Filter)).ToList();
            }
            else if (Column.Data.Type == ReportDataSourceType.ActionLog)
            {
                ((ReportDataSourceActionLog)Column.Data).Filters = Filters.Select(t => new Pair<string, ReportFilter>(t.PropertyName, t.Filter)).ToList();
            }
            else if (Column.Data.Type == ReportDataSourceType.Formula)
            {
                ((ReportDataSourceFormula)Column.Data).OutputFilters = Filters.Select(t => t.Filter).ToList();
            }
        }

        /// <summary>
        /// Changing it runs the Type subscription in Initialize, which rebuilds DataSource and may
        /// alter LinkKeys, Grouping and AvailableOperation.
        /// </summary>
        public ReportDataSourceType Type
        {
            get { return _type; }
            set { this.RaiseAndSetIfChanged(ref _type, value); }
        }

        public ObservableCollection<ReportFilterModel> Filters
        {
            get { return _filters; }
            set { this.RaiseAndSetIfChanged(ref _filters, value); }
        }

        public ReportFilterModel SelectedFilter
        {
            get { return _selectedFilter; }
            set { this.RaiseAndSetIfChanged(ref _selectedFilter, value); }
        }

        /// <summary>
        /// Replaced whenever Type changes or a column is loaded, so anything bound to it must
        /// expect a new instance.
        /// </summary>
        public ReportDataSourceModel DataSource
        {
            get { return _dataSource; }
            set { this.RaiseAndSetIfChanged(ref _dataSource, value); }
        }

        /// <summary>
        /// Mirrors one bit of Column.LinkKeys; set it only when Column is non-null, since the
        /// change handler writes to Column.
        /// </summary>
        public bool LinkContainerId
        {
            get { return _linkContainerId; }
            set { this.RaiseAndSetIfChanged(ref _linkContainerId, value); }
        }

        public bool LinkEnterpriseId
        {
            get { return _linkEnterpriseId; }
            set { this.RaiseAndSetIfChanged(ref _linkEnterpriseId, value); }
        }

        public bool LinkDateTime
        {
            get { return _linkDateTime; }
            set { this.RaiseAndSetIfChanged(ref _linkDateTime, value); }
        }

        /// <summary>
        /// Setting it replaces Column.Grouping through the GroupingType subscription.
        /// </summary>
        public ReportGroupingType GroupingType
        {
            get { return _groupingType; }
            set { this.RaiseAndSetIfChanged(ref _groupingType, value); }
        }

        public List<ReportDataSourceOperation> AvailableOperation
        {
            get { return _availableOperation; }
            set { this.RaiseAndSetIfChanged(ref _availableOperation, value); }
        }

        public ReactiveCommand<Unit, Unit> AddFilter { get; private set; }
        public ReactiveCommand<Unit, Unit> DeleteFilter { get; private set; }
        public ReactiveCommand<Unit, Unit> CustomOutputHelp { get; private set; }
        /// <summary>
        /// Plain property without change notification; assigning it does not rerun the
        /// subscriptions, so it takes effect only on the next property change.
        /// </summary>
        public ReportColumnBase Column { get; set; }
    }


    /// <summary>
    /// Title-column variant; its Type handler can also change GroupingType to keep time grouping in
    /// step with the Time type.
    /// </summary>
    public class ReportTitleColumnModel : ReportColumnModel
    {
        public ReportTitleColumnModel(ReportEditorViewModel vm)
        {
            // Column is created before Initialize so that the first emissions of Type and
            // GroupingType set up its links, data source and grouping.
            Column = new ReportTitleColumn();

            Initialize(vm);
        }

        public ReportTitleColumnModel(ReportEditorViewModel vm, ReportTitleColumn column)
        {
            // Column is still null here, so the initial emissions skip changes to Column before
            // the saved column is loaded.
            Initialize(vm);
            AssignExistingColumn(column);
        }
    }


    /// <summary>
    /// Data-column variant; new data columns start with values printed and marked mandatory.
    /// </summary>
    public class ReportDataColumnModel : ReportColumnModel
    {
        public ReportDataColumnModel(ReportEditorViewModel vm)
        {
            Column = new ReportDataColumn
            {
                PrintValues = true,
                Mandatory = true
            };

            Initialize(vm);
        }

        public ReportDataColumnModel(ReportEditorViewModel vm, ReportDataColumn column)
        {
            // Same order as the title column: subscribe first, then load the saved column.
            Initialize(vm);
            AssignExistingColumn(column);
        }
    }


    /// <summary>
    /// Base for the per-type data source editors; Data holds the data source being edited and
    /// Column the column that owns it.
    /// </summary>
    public abstract class ReportDataSourceModel : ReactiveObject
    {
        public ReportDataSource Data { get; set; }
        public ReportColumnBase Column { get; set; }

        /// <summary>
        /// Called by AssignExistingColumn after Data and Column are set; it does nothing unless a
        /// subclass overrides it.
        /// </summary>
        public virtual void Initialize()
        {
        }
    }
}

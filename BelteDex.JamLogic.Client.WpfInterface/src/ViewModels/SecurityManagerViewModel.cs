/*
 * Backs a security administration window: it loads users, groups and enterprises from the security
 * data in the arguments, wraps them in editable and filterable WPF collection views, and opens
 * selector dialogs that turn a user's or enterprise's choices into add and remove lists set
 * against their original relations. Changes to any item or to either backing collection recompute
 * IsValid and IsDirty, and Save can run only when both are true. A save sends only the dirty rows,
 * reloads the security data and builds a fresh instance of this view model. It then carries over
 * the window, the current selections and the filters, points the window at the new instance and
 * destroys this one. Server messages that report duplicate emails or enterprise names are parsed,
 * and after the user confirms, the unsaved rows with those values are dropped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;
using BelteDex.Controls;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Client.WpfInterface.Views;
using BelteDex.JamLogic.Model.Security;
using Rights = BelteDex.JamLogic.Model.Security.Rights;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Holds two parallel layers: the Internal collections own the row view models, and the Users
    /// and Enterprises views sit over them for the grids, adding new-row factories and filters.
    /// Filtering affects only the views, so validity, dirtiness and saving, which read the Internal
    /// lists, still see hidden rows.
    /// </summary>
    public class SecurityManagerViewModel : ReactiveObject, IViewModel
    {
        /// <summary>
        /// The two markers are searched for as plain text inside a failed save's exception message.
        /// The text after a marker is read as a comma-separated list of the conflicting values.
        /// </summary>
        private const string DuplicateEmails = "Emails already present in the system:";
        private const string DuplicateEnterprises = "Enterprise names already present in the system:";

        /// <summary>
        /// Supplies SecurityData to the constructor. ExecuteSave replaces SecurityData with freshly
        /// loaded data and hands the same args object to the replacement instance.
        /// </summary>
        private readonly SecurityManagerArgs _args;

        /// <summary>
        /// Assigned from outside after construction. ExecuteSave casts it to SecurityManagerWindow,
        /// so a window of another type makes a successful save throw at that cast.
        /// </summary>
        public IWindow Window { get; set; }
        /// <summary>
        /// Backing lists for the views below. The selector methods look rows up here by Id, and
        /// ExecuteSave reads them, so a row that is filtered out of a grid is still saved.
        /// </summary>
        internal ObservableCollectionExtended<EnterpriseViewModel> InternalEnterprises;
        internal ObservableCollectionExtended<UserViewModel> InternalUsers;

        /// <summary>
        /// The setters raise change notifications, and the tab-change handler in the constructor
        /// relies on that to force bindings to re-read the views.
        /// </summary>
        private ListCollectionView _users;
        private ListCollectionView _enterprises;
        public ListCollectionView Users
        {
            get => _users;
            set => this.RaiseAndSetIfChanged(ref _users, value);
        }

        public ListCollectionView Enterprises
        {
            get => _enterprises;
            set => this.RaiseAndSetIfChanged(ref _enterprises, value);
        }

        public System.Collections.Generic.List<GroupViewModel> Groups { get; protected set; }
        public ReactiveCommand<Unit, Unit> SendWelcomeMessage { get; protected set; }
        public ReactiveCommand<Unit, Unit> ResetPassword { get; protected set; }
        public ReactiveCommand<Unit, Unit> Delete { get; protected set; }
        public ReactiveCommand<Unit, Unit> Save { get; protected set; }
        public ReactiveCommand<Unit, Unit> Close { get; protected set; }
        public ReactiveCommand<Unit, Unit> StopEdit { get; protected set; }
        public ReactiveCommand<Unit, Unit> SelectGroups { get; protected set; }
        public ReactiveCommand<Unit, Unit> SelectEnterprises { get; protected set; }
        public ReactiveCommand<Unit, Unit> SelectDefaultOrganization { get; protected set; }
        public ReactiveCommand<Unit, Unit> SelectTrusts { get; protected set; }
        public ReactiveCommand<Unit, Unit> SelectOrgOptions { get; protected set; }
        public IEnumerable<TimeZoneInfo> TimeZones { get; protected set; }

        private UserViewModel _currentUser;
        public UserViewModel CurrentUser
        {
            get => _currentUser;
            set => this.RaiseAndSetIfChanged(ref _currentUser, value);
        }

        private EnterpriseViewModel _currentEnterprise;
        public EnterpriseViewModel CurrentEnterprise
        {
            get => _currentEnterprise;
            set => this.RaiseAndSetIfChanged(ref _currentEnterprise, value);
        }

        /// <summary>
        /// Starts true so the window shows no error state before the first change recomputes it.
        /// </summary>
        private bool _isValid = true;
        public bool IsValid
        {
            get => _isValid;
            set => this.RaiseAndSetIfChanged(ref _isValid, value);
        }

        private bool _isDirty;
        public bool IsDirty
        {
            get => _isDirty;
            set => this.RaiseAndSetIfChanged(ref _isDirty, value);
        }

        private int _selectedTabIndex;
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set => this.RaiseAndSetIfChanged(ref _selectedTabIndex, value);
        }

        /// <summary>
        /// An empty filter string lets every row through. The constructor's subscriptions rebuild
        /// the view predicates whenever a filter property changes.
        /// </summary>
        private string _enterpriseFilter = string.Empty;
        public string EnterpriseFilter
        {
            get => _enterpriseFilter;
            set => this.RaiseAndSetIfChanged(ref _enterpriseFilter, value);
        }

        private string _nameFilter = string.Empty;
        public string NameFilter
        {
            get => _nameFilter;
            set => this.RaiseAndSetIfChanged(ref _nameFilter, value);
        }

        private bool _userLockedFilter;
        public bool UserLockedFilter
        {
            get => _userLockedFilter;
            set => this.RaiseAndSetIfChanged(ref _userLockedFilter, value);
        }

        /// <summary>
        /// Defaults to true, so saved users that have no last login date start out hidden.
        /// </summary>
        private bool _userNeverLoggedFilter = true;
        public bool UserNeverLoggedFilter
        {
            get => _userNeverLoggedFilter;
            set => this.RaiseAndSetIfChanged(ref _userNeverLoggedFilter, value);
        }

        private string _emailFilter = string.Empty;
        public string EmailFilter
        {
            get => _emailFilter;
            set => this.RaiseAndSetIfChanged(ref _emailFilter, value);
        }

        private string _organizationFilter = string.Empty;
        public string OrganizationFilter
        {
            get => _organizationFilter;
            set => this.RaiseAndSetIfChanged(ref _organizationFilter, value);
        }

        /// <summary>
        /// Read once from the client's permissions in the constructor and not refreshed afterwards.
        /// </summary>
        private bool _isEnterpriseAdmin;
        public bool IsEnterpriseAdmin
        {
            get => _isEnterpriseAdmin;
            set => this.RaiseAndSetIfChanged(ref _isEnterpriseAdmin, value);
        }

        /// <summary>
        /// Set for the duration of ExecuteSave's server calls and cleared in its finally block.
        /// </summary>
        private bool _busy;
        public bool Busy
        {
            get => _busy;
            set => this.RaiseAndSetIfChanged(ref _busy, value);
        }

        public SecurityManagerViewModel(SecurityManagerArgs args)
        {
            _args = args;
            // The permission check runs against the client context when the view model is built. A
            // rights change made during the session is not reflected until a new instance is
            // created.
            IsEnterpriseAdmin = JlContext.Client.ClientPermissions.HavePermissions(Rights.AdminRights.EnterpriseAdmin);
            // Enterprises are sorted by name once here. The view clears its sort descriptions
            // below, so this order is the one the grid shows.
            InternalEnterprises = new ObservableCollectionExtended<EnterpriseViewModel>(
                _args.SecurityData.Enterprises.OrderBy(t => t.Name).Select(t => new EnterpriseViewModel(this, t)));

            foreach (EnterpriseViewModel rawEnterprise in InternalEnterprises)
            {
                // The inner join keeps only trust rows whose TrustId matches a loaded enterprise,
                // so links to enterprises absent from the data are dropped. For example, an owner
                // with trust rows to ids 3 and 8, where only 3 is loaded, gets one trusted
                // enterprise.
                EnterpriseViewModel[] enterprisesTrusts = _args.SecurityData.RelEntTrusts.Where(t => t.OwnerId == rawEnterprise.Id)
                    .Join(InternalEnterprises, t => t.TrustId, t => t.Id, (t, u) => u).ToArray();
                // The original trusts and the live TrustedEnterprises are separate collections.
                // ExecuteSelectTrusts later compares the chosen set with the original to compute
                // what to add and remove.
                rawEnterprise.OriginalEnterpriseTrusts = enterprisesTrusts.ToArray();
                rawEnterprise.TrustedEnterprises = new ObservableCollectionExtended<EnterpriseViewModel>(rawEnterprise.OriginalEnterpriseTrusts);
            }
            // The factory supplies a blank Enterprise with Id 0 when the grid adds a row. Id 0
            // marks an unsaved row throughout this class.
            Enterprises = new TypedFactoryListCollectionView<EnterpriseViewModel>(InternalEnterprises, () => new EnterpriseViewModel(this, new Enterprise()));
            Enterprises.SortDescriptions.Clear();

            // Each user's default enterprise name is resolved from DefaultFkEnterprise against the
            // loaded enterprises. A missing or unknown id yields an empty string, which the
            // organization filter then treats as a name that contains nothing.
            InternalUsers = new ObservableCollectionExtended<UserViewModel>(
                _args.SecurityData.Users.OrderBy(t => t.RealName).Select(u =>
                    new UserViewModel(u, InternalEnterprises.FirstOrDefault(t => t.Id == u.DefaultFkEnterprise)?.Name ?? string.Empty)));
            // New users start in the client's currently selected enterprise, which is both their
            // only enterprise and their default, and they take the current thread culture as their
            // language. EnterprisesToAdd carries that enterprise so the save links it. The empty
            // Original arrays make later selector diffs start from an empty set.
            Users = new TypedFactoryListCollectionView<UserViewModel>(InternalUsers, () =>
                new UserViewModel(new User
                {
                    DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentCulture.Name,
                    SelectedEnterprises = new List<int> { JlContext.Client.SelectedEnterprise.Id },
                    DefaultFkEnterprise = JlContext.Client.SelectedEnterprise.Id
                }, JlContext.Client.SelectedEnterprise.Name)
                {
                    EnterprisesToAdd = new[]
                    {
                        InternalEnterprises.FirstOrDefault(t => t.Id == JlContext.Client.SelectedEnterprise.Id)
                    },
                    Enterprises = new ObservableCollectionExtended<EnterpriseViewModel>
                    {
                        InternalEnterprises.FirstOrDefault(t => t.Id == JlContext.Client.SelectedEnterprise.Id)
                    },
                    Groups = new ObservableCollectionExtended<GroupViewModel>(),
                    OriginalEnterprises = Array.Empty<EnterpriseViewModel>(),
                    OriginalGroups = Array.Empty<GroupViewModel>()
                });
            Users.SortDescriptions.Clear();

            // Groups is a plain list built once. The group selector offers it minus the user's
            // current groups.
            Groups = _args.SecurityData.Groups.Select(t => new GroupViewModel(t)).ToList();

            // Welcome messages and password resets need a saved user, so both commands are enabled
            // only when the current user has a non-zero Id.
            SendWelcomeMessage = ReactiveCommand.CreateFromTask(() => ExecuteSendWelcomeMessage(CurrentUser), this.WhenAny(t => t.CurrentUser, t => t.Value).Select(t => t != null && t.Id != 0));
            ResetPassword = ReactiveCommand.Create(() => ExecuteResetPassword(CurrentUser), this.WhenAny(t => t.CurrentUser, t => t.Value).Select(t => t != null && t.Id != 0));
            // Delete is enabled only for an unsaved row (Id 0) while no new row is being added, so
            // persisted users can't be removed from this screen. The guard reads Users.IsAddingNew
            // only when CurrentUser changes, not when the add state changes.
            Delete = ReactiveCommand.Create(() => ExecuteDelete(CurrentUser),
                this.WhenAny(t => t.CurrentUser, t => t.Value).Select(t => t != null && t.Id == 0 && !Users.IsAddingNew));
            // The selector commands pass the current selection at execution time, and each method
            // then resolves it again from the backing list by Id.
            StopEdit = ReactiveCommand.Create(CommandExecuteStopEdit);
            Close = ReactiveCommand.Create(CommandExecuteClose);
            SelectEnterprises = ReactiveCommand.CreateFromTask(() => ExecuteSelectEnterprises(CurrentUser));
            SelectDefaultOrganization = ReactiveCommand.CreateFromTask(() => ExecuteSelectDefaultOrganization(CurrentUser));
            SelectGroups = ReactiveCommand.CreateFromTask(() => ExecuteSelectGroups(CurrentUser));
            SelectTrusts = ReactiveCommand.Create(() => ExecuteSelectTrusts(CurrentEnterprise));
            SelectOrgOptions = ReactiveCommand.CreateFromTask(() => ExecuteSelectOrgsOptions(CurrentEnterprise));
            TimeZones = TimeZoneInfo.GetSystemTimeZones();

            //Enable commands when actions make changes to the model state
            Observable.Merge(
                InternalEnterprises
                    .ToObservableChangeSet()
                    .WhenAnyPropertyChanged()
                    .Select(t => System.Reactive.Unit.Default),
                InternalEnterprises
                    .ObserveCollectionChanges()
                    .Select(t => System.Reactive.Unit.Default),
                InternalUsers
                    .ToObservableChangeSet()
                    .WhenAnyPropertyChanged()
                    .Select(t => System.Reactive.Unit.Default),
                InternalUsers
                    .ObserveCollectionChanges()
                    .Select(t => System.Reactive.Unit.Default))
                .SubscribeEx(t =>
                {
                    // Every change re-scans all rows, so a single invalid or dirty row anywhere,
                    // including one hidden by a filter, decides the result.
                    IsValid = InternalEnterprises.All(u => u.IsObjectValid()) && InternalUsers.All(v => v.IsObjectValid());
                    IsDirty = InternalEnterprises.Any(u => u.IsDirty) || InternalUsers.Any(u => u.IsDirty);
                });

            // skipInitial false makes each property emit its current value at once, so Save's
            // enabled state is correct before any change. It is enabled only when there is
            // something to save and everything is valid.
            Save = ReactiveCommand.CreateFromTask(ExecuteSave, this.ObservableForProperty(t => t.IsValid, skipInitial: false)
                .Merge(this.ObservableForProperty(t => t.IsDirty, skipInitial: false))
                .Select(t => IsDirty && IsValid));

            // Setting each view to null and back raises two change notifications. Reassigning the
            // same instance would raise none, because RaiseAndSetIfChanged ignores equal values,
            // so this forces the grids on a newly selected tab to rebind.
            this.ObservableForProperty(t => t.SelectedTabIndex).Do(t =>
            {
                var tmp = Users;
                Users = null;
                Users = tmp;
                tmp = Enterprises;
                Enterprises = null;
                Enterprises = tmp;
            }).SubscribeEx();

            // Matching is a case-insensitive substring test done by upper-casing both sides. For
            // example, the filter "ac" keeps an enterprise named "Acme".
            this.WhenAnyValue(t => t.EnterpriseFilter).SubscribeEx(t => Enterprises.Filter =
                o => string.IsNullOrEmpty(EnterpriseFilter) ||
                     ((EnterpriseViewModel)o).Name.ToUpper().Contains(EnterpriseFilter.ToUpper()));

            // All five conditions must hold. With UserLockedFilter set, a user is kept only if
            // Locked is false (true != true is false, and !true is false). With
            // UserNeverLoggedFilter set, a user is kept only if it has a LastLoginDate or is an
            // unsaved row with Id 0.
            this.WhenAnyValue(t => t.NameFilter, t => t.EmailFilter, t => t.OrganizationFilter, t => t.UserLockedFilter,
                    t => t.UserNeverLoggedFilter)
                .SubscribeEx(t => Users.Filter =
                    o => (string.IsNullOrEmpty(NameFilter) || ((UserViewModel)o).RealName.ToUpper().Contains(NameFilter.ToUpper())) &&
                         (string.IsNullOrEmpty(EmailFilter) || ((UserViewModel)o).Email.ToUpper().Contains(EmailFilter.ToUpper())) &&
                         (string.IsNullOrEmpty(OrganizationFilter) || ((UserViewModel)o).DefaultEnterpriseName.ToUpper().Contains(OrganizationFilter.ToUpper())) &&
                         (((UserViewModel)o).Locked != UserLockedFilter || !UserLockedFilter) &&
                         (((UserViewModel)o).LastLoginDate.HasValue || ((UserViewModel)o).Id == 0 || !UserNeverLoggedFilter));

            // Raises a notification for the current IsValid value once the whole object is built,
            // so bindings and the Save guard read it again.
            this.RaisePropertyChanged(nameof(IsValid));
        }

        /// <summary>
        /// Ends any grid edit or pending new row on the users view. Close runs it so that
        /// uncommitted input is settled before the window goes away.
        /// </summary>
        private void CommandExecuteStopEdit()
        {
            // Each branch checks the view state first, and both branches can run if the view is
            // editing and adding at the same time.
            if (Users.IsEditingItem)
            {
                Users.CommitEdit();
                Users.CancelEdit();
            }
            if (Users.IsAddingNew)
            {
                Users.CommitNew();
                Users.CancelNew();
            }
        }

        private void CommandExecuteClose()
        {
            // Executing StopEdit through its command runs it before the window is closed.
            StopEdit.Execute().SubscribeEx();
            Window.CloseWindow();
        }

        private async Task ExecuteSendWelcomeMessage(UserViewModel userViewModel)
        {
            // The command guard already requires a saved user. The Id is sent to the client, which
            // performs the delivery.
            await JlContext.Client.SendWelcomeMessage(userViewModel.Id);
        }

        private void ExecuteResetPassword(UserViewModel userViewModel)
        {
            // Repeats the command guard because the method can also be reached with a null or
            // unsaved user. The reset dialog is keyed by the user's email and shown modally.
            if (userViewModel != null && userViewModel.Id != 0)
            {
                JlContext.Presenters.PresentResetPasswordWindow(new ResetPasswordArgs(userViewModel.Email)).ShowModal();
            }
        }

        private void ExecuteDelete(UserViewModel userViewModel)
        {
            // Removing through the view also removes the row from InternalUsers, which fires the
            // collection-change stream and recomputes the dirty and valid flags.
            Users!.Remove(userViewModel);
        }

        /// <summary>
        /// Lets the user pick groups and records the difference from the user's original groups.
        /// Nothing is sent to the server here; the add and remove lists are applied when the screen
        /// is saved.
        /// </summary>
        private async Task ExecuteSelectGroups(UserViewModel userViewModel)
        {
            if (userViewModel != null)
            {
                if (userViewModel.Id != 0)
                {
                    // A saved user is swapped for the instance held in InternalUsers with the same
                    // Id, so edits land on the row that Save reads. SingleOrDefault throws if two
                    // rows share that Id. An unsaved user (Id 0) is used as passed.
                    userViewModel = InternalUsers.SingleOrDefault(t => t.Id == userViewModel.Id);
                }
                if (userViewModel != null)
                {
                    // Enterprises and groups are loaded lazily the first time any selector needs
                    // them. Both are checked because each selector reads the other's data too.
                    if (userViewModel.Enterprises == null || userViewModel.Groups == null)
                    {
                        await userViewModel.LinkRelations(InternalEnterprises, Groups);
                    }
                    var groups = new System.Collections.Generic.List<GroupViewModel>(userViewModel.Groups.OfType<GroupViewModel>());
                    // The tree dialog offers all groups not yet assigned and starts with a copy of
                    // the current ones. Canceling therefore leaves the user's collection
                    // untouched.
                    var consumerWindow = new ListSelectorTreeWindow(Groups.Except(userViewModel.Groups.OfType<GroupViewModel>())
                        .ToList(), groups, LocalizationResource.SelectGroups)
                    {
                        Owner = JamLogicWindow.CurrentWindow
                    };
                    bool? result = consumerWindow.ShowDialog();
                    if (result.HasValue && result.Value)
                    {
                        var consumerViewModel = consumerWindow.DataContext as ListSelectorTreeViewModel;
                        if (consumerViewModel != null)
                        {
                            GroupViewModel[] selectedGroups = consumerViewModel.SelectedList.OfType<GroupViewModel>().ToArray();
                            // A null original set counts as empty, so every selected group becomes
                            // an addition.
                            if (userViewModel.OriginalGroups == null)
                            {
                                userViewModel.OriginalGroups = new GroupViewModel[0];
                            }
                            // Worked diff: with OriginalGroups {A, B} and a selection of {B, C},
                            // GroupsToRemove is {A} and GroupsToAdd is {C}. The diff is always
                            // taken against the originals, so repeated dialogs don't stack up
                            // changes.
                            userViewModel.GroupsToRemove = userViewModel.OriginalGroups.Except(selectedGroups).ToArray();
                            userViewModel.GroupsToAdd = selectedGroups.Except(userViewModel.OriginalGroups).ToArray();
                            if (userViewModel.GroupsToRemove.Any() || userViewModel.GroupsToAdd.Any())
                            {
                                // The dirty flag is only ever set here, never cleared. A selection
                                // that returns to the original set leaves both lists empty but the
                                // flag as it was.
                                userViewModel.IsDirty = true;
                            }
                            userViewModel.Groups = new ObservableCollectionExtended<GroupViewModel>(selectedGroups);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like ExecuteSelectGroups for enterprise membership, and also keeps the user's
        /// default enterprise consistent with the new membership.
        /// </summary>
        private async Task ExecuteSelectEnterprises(UserViewModel userViewModel)
        {
            if (userViewModel != null)
            {
                if (userViewModel.Id != 0)
                {
                    userViewModel = InternalUsers.SingleOrDefault(t => t.Id == userViewModel.Id);
                }
                if (userViewModel != null)
                {
                    if (userViewModel.Enterprises == null || userViewModel.Groups == null)
                    {
                        await userViewModel.LinkRelations(InternalEnterprises, Groups);
                    }
                    var currentEnterprises = new ObservableCollection<EnterpriseViewModel>(userViewModel.Enterprises.OfType<EnterpriseViewModel>());
                    // The available side enumerates the Enterprises view, so only enterprises
                    // passing the current EnterpriseFilter, including unsaved ones, are offered
                    // besides those already assigned.
                    var consumerWindow = new ListSelectorWindow(
                        new ObservableCollection<EnterpriseViewModel>(Enterprises.OfType<EnterpriseViewModel>().Except(userViewModel.Enterprises.OfType<EnterpriseViewModel>())),
                        currentEnterprises, LocalizationResource.AvailableOrganization, LocalizationResource.SelectedOrganization, LocalizationResource.SelectEnterprises)
                    {
                        Owner = JamLogicWindow.CurrentWindow
                    };
                    bool? result = consumerWindow.ShowDialog();
                    if (result.HasValue && result.Value)
                    {
                        var consumerViewModel = consumerWindow.DataContext as ListSelectorViewModel;
                        if (consumerViewModel != null)
                        {
                            EnterpriseViewModel[] selectedEnterprises = consumerViewModel.SelectedList.OfType<EnterpriseViewModel>().ToArray();
                            if (userViewModel.OriginalEnterprises == null)
                            {
                                userViewModel.OriginalEnterprises = new EnterpriseViewModel[0];
                            }
                            // Worked diff: with OriginalEnterprises {1, 2} and a selection of {2,
                            // 5}, EnterprisesToRemove is {1} and EnterprisesToAdd is {5}.
                            userViewModel.EnterprisesToRemove = userViewModel.OriginalEnterprises.Except(selectedEnterprises).ToArray();
                            userViewModel.EnterprisesToAdd = selectedEnterprises.Except(userViewModel.OriginalEnterprises).ToArray();
                            if (userViewModel.EnterprisesToRemove.Any() || userViewModel.EnterprisesToAdd.Any())
                            {
                                userViewModel.IsDirty = true;
                            }
                            // The old default is read before Enterprises is replaced, so the
                            // branches below can tell whether it survived the new selection.
                            int? oldDefaultEnterprise = userViewModel.DefaultFkEnterprise;
                            userViewModel.Enterprises = new ObservableCollectionExtended<EnterpriseViewModel>(selectedEnterprises);

                            // The default is kept if it is still among the selected enterprises.
                            // Otherwise the first selected enterprise takes its place; for
                            // example, old default 4 with a selection of {7, 9} becomes 7. With
                            // nothing selected, the default is cleared.
                            if (oldDefaultEnterprise != null && selectedEnterprises.Any(t => t.Id == oldDefaultEnterprise.Value))
                            {
                                // On this branch DefaultEnterpriseName is left unchanged, since
                                // the id it belongs to did not change.
                                userViewModel.DefaultFkEnterprise = oldDefaultEnterprise;
                            }
                            else if (selectedEnterprises.Any())
                            {
                                userViewModel.DefaultFkEnterprise = selectedEnterprises.First().Id;
                                userViewModel.DefaultEnterpriseName = selectedEnterprises.First().Name;
                            }
                            else
                            {
                                userViewModel.DefaultFkEnterprise = null;
                                userViewModel.DefaultEnterpriseName = string.Empty;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user choose a default from the enterprises the user already belongs to. The
        /// dialog works with names only, so the choice is mapped back to an enterprise by name.
        /// </summary>
        private async Task ExecuteSelectDefaultOrganization(UserViewModel userViewModel)
        {
            // The same Id-based resolution as the other selectors. It returns early instead of
            // nesting.
            if (userViewModel == null) return;

            if (userViewModel.Id != 0)
            {
                userViewModel = InternalUsers.SingleOrDefault(t => t.Id == userViewModel.Id);
            }

            if (userViewModel == null) return;

            if (userViewModel.Enterprises == null || userViewModel.Groups == null)
            {
                await userViewModel.LinkRelations(InternalEnterprises, Groups);
            }
            // Only names are shown. If two member enterprises share a name, the match below picks
            // the first in the user's Enterprises.
            var consumerWindow = new ListSelectorWindow(userViewModel.Enterprises.Select(t => t.Name), LocalizationResource.DefaultOrganization, LocalizationResource.SelectEnterprises)
            {
                Owner = JamLogicWindow.CurrentWindow
            };
            bool? result = consumerWindow.ShowDialog();
            if (result.HasValue && result.Value)
            {
                var consumerViewModel = consumerWindow.DataContext as ListSelectorViewModel;
                if (consumerViewModel == null) return;

                // A null SelectedObject, or a name with no match, clears the default: the id
                // becomes null and the name becomes empty.
                var selectedEnterprise = userViewModel.Enterprises.FirstOrDefault(t => t.Name == (string)consumerViewModel.SelectedObject);
                userViewModel.DefaultFkEnterprise = selectedEnterprise?.Id;
                userViewModel.DefaultEnterpriseName = selectedEnterprise?.Name ?? string.Empty;
            }
        }

        /// <summary>
        /// Edits which enterprises the given enterprise trusts. It runs synchronously because
        /// trusts are built in the constructor, so no lazy loading is needed.
        /// </summary>
        private void ExecuteSelectTrusts(EnterpriseViewModel enterpriseViewModel)
        {
            if (enterpriseViewModel != null)
            {
                if (enterpriseViewModel.Id != 0)
                {
                    // A saved enterprise is resolved to its instance in InternalEnterprises by Id.
                    // An unsaved one (Id 0) is used as passed.
                    enterpriseViewModel = InternalEnterprises.SingleOrDefault(t => t.Id == enterpriseViewModel.Id);
                }
                if (enterpriseViewModel != null)
                {
                    var currentEnterprises = new ObservableCollection<EnterpriseViewModel>(enterpriseViewModel.TrustedEnterprises.OfType<EnterpriseViewModel>());
                    // Unsaved enterprises (model Id 0) can't be offered as trust targets, and
                    // neither can enterprises hidden by the current EnterpriseFilter or already
                    // trusted.
                    var consumerWindow = new ListSelectorWindow(
                        new ObservableCollection<EnterpriseViewModel>(Enterprises.OfType<EnterpriseViewModel>().Where(model => model.Model.Id != 0).Except(enterpriseViewModel.TrustedEnterprises.OfType<EnterpriseViewModel>())),
                        currentEnterprises, LocalizationResource.AvailableOrganization, LocalizationResource.SelectedOrganization, LocalizationResource.SelectTrusts)
                    {
                        Owner = JamLogicWindow.CurrentWindow
                    };
                    bool? result = consumerWindow.ShowDialog();
                    if (result.HasValue && result.Value)
                    {
                        var consumerViewModel = consumerWindow.DataContext as ListSelectorViewModel;
                        if (consumerViewModel != null)
                        {
                            EnterpriseViewModel[] selectedEnterprises = consumerViewModel.SelectedList.OfType<EnterpriseViewModel>().ToArray();
                            if (enterpriseViewModel.OriginalEnterpriseTrusts == null)
                            {
                                enterpriseViewModel.OriginalEnterpriseTrusts = new EnterpriseViewModel[0];
                            }
                            // Worked diff: with original trusts {3} and a selection of {3, 6},
                            // nothing is removed and 6 is added. The stored originals stay fixed
                            // until the next reload.
                            enterpriseViewModel.EnterpriseTrustsToRemove = enterpriseViewModel.OriginalEnterpriseTrusts.Except(selectedEnterprises).ToArray();
                            enterpriseViewModel.EnterpriseTrustsToAdd = selectedEnterprises.Except(enterpriseViewModel.OriginalEnterpriseTrusts).ToArray();
                            if (enterpriseViewModel.EnterpriseTrustsToRemove.Any() || enterpriseViewModel.EnterpriseTrustsToAdd.Any())
                            {
                                enterpriseViewModel.IsDirty = true;
                            }
                            enterpriseViewModel.TrustedEnterprises = new ObservableCollectionExtended<EnterpriseViewModel>(selectedEnterprises);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the organisation options dialog for an enterprise. It applies member removals and
        /// option values to the enterprise row, then saves the whole screen at once when everything
        /// is valid.
        /// </summary>
        private async Task ExecuteSelectOrgsOptions(EnterpriseViewModel entVm)
        {
            if (entVm != null)
            {
                if (entVm.Id != 0)
                {
                    entVm = InternalEnterprises.SingleOrDefault(t => t.Id == entVm.Id);
                }

                if (entVm != null)
                {
                    // The enterprise's member users are linked lazily from InternalUsers the first
                    // time this dialog is used for it.
                    if (entVm.Users == null)
                    {
                        await entVm.LinkRelations(InternalUsers);
                    }

                    // The options view model is disposed when the block ends, so its results are
                    // copied out inside the block.
                    using (var optionsViewModel = new OrganisationOptionsViewModel(entVm))
                    {
                        var consumerWindow = new OrganisationOptionsWindow(optionsViewModel) { Owner = JamLogicWindow.CurrentWindow };
                        bool? result = consumerWindow.ShowModal();
                        // A canceled or closed dialog returns before the save below, leaving every
                        // row unchanged.
                        if (!result.HasValue || !result.Value)
                        {
                            return;
                        }

                        var newMembers = optionsViewModel.OrganisationMembers.ToArray();
                        // Membership is compared by count only. For example, with 3 current users
                        // and 2 remaining members, the one user absent from the new list gets this
                        // enterprise appended to its EnterprisesToRemove and is marked dirty. If
                        // the counts are equal, no removal is recorded.
                        if (entVm.Users!.ToArray().Length != newMembers.Length)
                        {
                            entVm.IsDirty = true;

                            foreach (var usr in entVm.Users!.Where(usr => newMembers.All(t => t.Id != usr.Id))!)
                            {
                                // Appends rather than replaces, so removals already queued for
                                // that user by the enterprise selector are kept.
                                usr.EnterprisesToRemove = usr.EnterprisesToRemove != null ? usr.EnterprisesToRemove.Concat(new[] { entVm }) : new[] { entVm };
                                usr.IsDirty = true;
                            }
                        }

                        // Options are copied back field by field, and only when the dialog's
                        // enterprise copy reports changes. Otherwise the row keeps its current
                        // values.
                        if (optionsViewModel.EnterpriseVm.IsDirty)
                        {
                            entVm.SpecialPerms = optionsViewModel.EnterpriseVm.SpecialPerms;
                            entVm.CustomGoogleApiKey = optionsViewModel.EnterpriseVm.CustomGoogleApiKey;
                            entVm.CustomHereApiKey = optionsViewModel.EnterpriseVm.CustomHereApiKey;
                            entVm.CustomHereAppCode = optionsViewModel.EnterpriseVm.CustomHereAppCode;
                            entVm.CustomTomTomApiKey = optionsViewModel.EnterpriseVm.CustomTomTomApiKey;
                            entVm.UseHereRoutingApiV7 = optionsViewModel.EnterpriseVm.UseHereRoutingApiV7;
                        }
                    }

                    // When everything is valid, the options dialog saves at once, so the whole
                    // screen, including unrelated pending edits, is written and rebuilt.
                    if (IsValid)
                    {
                        await ExecuteSave();
                    }
                }
            }
        }

        /// <summary>
        /// Sends the pending changes and then rebuilds the whole screen from freshly loaded data
        /// instead of patching the existing rows in place.
        /// </summary>
        private async Task ExecuteSave()
        {
            // Only dirty rows are sent. The DTOs are built before Busy is set, from the backing
            // lists, so rows the current filters hide are still included.
            List<Triplet<User, List<Pair<DataRowState, int>>, List<Pair<DataRowState, int>>>> finalDtoData =
                InternalUsers.OfType<UserViewModel>().Where(t => t.IsDirty).Select(t => t.GetDto()).ToList();
            // Each dirty enterprise produces its entity together with a list of row-state and id
            // pairs, which comes from GetDto on that enterprise.
            List<Pair<Enterprise, List<Pair<DataRowState, int>>>> enterprisesDtoData =
                InternalEnterprises.OfType<EnterpriseViewModel>().Where(t => t.IsDirty).Select(t => t.GetDto()).ToList();

            try
            {
                // Busy is raised only around the server calls. The finally block clears it on both
                // success and failure.
                Busy = true;
                await JlContext.Client.SaveSecurity(finalDtoData, enterprisesDtoData);
                // The reload stores new data on the shared args, so the new instance created next
                // is built from the current server state.
                _args.SecurityData = await JlContext.Client.GetSecurity();
                // The new instance comes from the view model factory, and the window reference is
                // passed on because the constructor doesn't set it.
                var newModel = (SecurityManagerViewModel)JlContext.ViewModels.Create(nameof(SecurityManagerViewModel), _args);
                newModel.Window = Window;
                var currentEnterprise = CurrentEnterprise;
                var currentUser = CurrentUser;
                if (currentEnterprise != null)
                {
                    // Selections are restored by Id, because the new instance holds new row
                    // objects. A row that no longer exists, or an unsaved one whose Id changed on
                    // save, leaves the selection null.
                    newModel.CurrentEnterprise = newModel.InternalEnterprises.SingleOrDefault(t => t.Id == currentEnterprise.Id);
                }

                if (currentUser != null)
                {
                    newModel.CurrentUser = newModel.InternalUsers.SingleOrDefault(t => t.Id == currentUser.Id);
                }
                // Filters are copied after the new instance is built, and its subscriptions apply
                // them to its views, so the grids show the same rows as before the save.
                newModel.NameFilter = NameFilter;
                newModel.EmailFilter = EmailFilter;
                newModel.OrganizationFilter = OrganizationFilter;
                newModel.UserLockedFilter = UserLockedFilter;
                newModel.UserNeverLoggedFilter = UserNeverLoggedFilter;
                newModel.EnterpriseFilter = EnterpriseFilter;

                ((SecurityManagerWindow)Window).DataContext = newModel;
                ((SecurityManagerWindow)Window).RefreshDataProvider(newModel);
                // This instance is destroyed after the window has switched to the new one. The
                // finally block still runs on it afterwards, clearing its Busy flag.
                JlContext.ViewModels.Destroy(this);
            }
            catch (Exception exception)
            {
                if (exception.Message.Contains(DuplicateEmails))
                {
                    int duplicateIndex = exception.Message.IndexOf(DuplicateEmails, StringComparison.Ordinal);
                    string[] duplicateMails = exception.Message.Substring(duplicateIndex + DuplicateEmails.Length)
                        .Replace("\r\n", string.Empty)
                        .Replace("\")", string.Empty).Split(',');
                    var result = MessageBox.Show(string.Format(LocalizationResource.DuplicatesNotice, string.Join(",", duplicateMails)),
                    LocalizationResource.Warning, MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (result == MessageBoxResult.Yes)
                    {
                        // Values are trimmed before they are compared with Email, and only unsaved
                        // rows (Id 0) are removed. Existing users that share a listed email stay,
                        // and the user can then save again.
                        foreach (var user in InternalUsers.Join(duplicateMails, t => t.Email, t => t.Trim(), (t, u) => t).Where(t => t.Id == 0).ToArray())
                        {
                            InternalUsers.Remove(user);
                        }
                    }
                }
                else if (exception.Message.Contains(DuplicateEnterprises))
                {
                    // The same parsing as for emails, applied to enterprise names. The result is
                    // matched against Name after trimming.
                    int duplicateIndex = exception.Message.IndexOf(DuplicateEnterprises, StringComparison.Ordinal);
                    string[] duplicateMails = exception.Message.Substring(duplicateIndex + DuplicateEnterprises.Length)
                        .Replace("\r\n", string.Empty)
                        .Replace("\")", string.Empty).Split(',');
                    var result = MessageBox.Show(string.Format(LocalizationResource.DuplicatesNotice, string.Join(",", duplicateMails)),
                       LocalizationResource.Warning, MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (result == MessageBoxResult.Yes)
                    {
                        // Only unsaved enterprises whose name matches a listed duplicate are
                        // dropped from the backing list. Their removal fires the collection-change
                        // stream, which recomputes the dirty and valid flags.
                        foreach (var enterprise in InternalEnterprises.Join(duplicateMails, t => t.Name, t => t.Trim(), (t, u) => t)
                            .Where(t => t.Id == 0).ToArray())
                        {
                            InternalEnterprises.Remove(enterprise);
                        }
                    }
                }
                else
                {
                    // Any other failure is rethrown with its original stack trace. The finally
                    // block still clears Busy first.
                    throw;
                }
            }
            finally
            {
                Busy = false;
            }
        }
    }
}

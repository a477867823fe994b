using DynamicData.Binding;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using BelteDex.Controls.Validation;
using BelteDex.JamLogic.Model.Security;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels;

/// <summary>
/// A viewmodel for an <see cref="User"/> object.
/// </summary>
public class UserViewModel : ReactiveValidatedObject
{
    /// <summary>
    /// Fields are seeded straight from the model in the constructor, bypassing the setters, so a
    /// freshly built view model is not dirty.
    /// </summary>
    private string _email;
    private bool _isDeleteEnabled;
    private string _realName;
    private bool _locked;
    private bool _isDirty;
    private int? _defaultFkEnterprise;
    private string _defaultEnterpriseName;
    private string _defaultLanguage;
    private DateTime _creationDate;
    private DateTime? _lastLoginDate;
    private DateTime? _lastPasswordChangedDate;
    private DateTime? _lastLockoutDate;
    private bool _isSelected;
    private ObservableCollectionExtended<EnterpriseViewModel> _enterprises;
    private ObservableCollectionExtended<GroupViewModel> _groups;

    /// <summary>
    /// Initializes a new instance of the <see cref="UserViewModel"/> class.
    /// </summary>
    public UserViewModel(User model, string defaultEnterpriseName)
    {
        Model = model;
        Id = model.Id;
        _creationDate = model.CreationDate;
        _defaultFkEnterprise = model.DefaultFkEnterprise;
        _email = model.Email;
        _lastLockoutDate = model.LastLockoutDate;
        _lastLoginDate = model.LastLoginDate;
        _lastPasswordChangedDate = model.LastPasswordChangedDate;
        _locked = model.Locked;
        _realName = model.RealName;
        _defaultLanguage = model.DefaultLanguage;
        _defaultEnterpriseName = defaultEnterpriseName;
    }

    public User Model { get; set; }

    /// <summary>
    /// Gets or sets the id of the user.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Gets or sets the groups that were added to this user.
    /// </summary>
    public IEnumerable<GroupViewModel> GroupsToAdd { get; set; }

    /// <summary>
    /// Gets or sets the groups that were removed from this user.
    /// </summary>
    public IEnumerable<GroupViewModel> GroupsToRemove { get; set; }

    /// <summary>
    /// Gets or sets the enterprises that were added to this user.
    /// </summary>
    public IEnumerable<EnterpriseViewModel> EnterprisesToAdd { get; set; }

    /// <summary>
    /// Gets or sets the enterprises that were removed from this user.
    /// </summary>
    public IEnumerable<EnterpriseViewModel> EnterprisesToRemove { get; set; }

    /// <summary>
    /// Gets or sets the original list of linked groups.
    /// </summary>
    public GroupViewModel[] OriginalGroups { get; set; }

    /// <summary>
    /// Gets or sets the original list of linked enterprises.
    /// </summary>
    public EnterpriseViewModel[] OriginalEnterprises { get; set; }

    /// <summary>
    /// Gets or sets the email of the user.
    /// </summary>
    [Required(AllowEmptyStrings = false)]
    [ValidatesViaMethod]
    public string Email
    {
        get => _email;
        set
        {
            // Marks dirty before the change check, so assigning the same email still sets IsDirty;
            // the other setters mark dirty after raising.
            IsDirty = true;
            this.RaiseAndSetIfChanged(ref _email, value);
        }
    }

    /// <summary>
    /// Checks whether the email is valid.
    /// </summary>
    public bool IsEmailValid(string value) =>
        !string.IsNullOrWhiteSpace(value) && new EmailValidationRule().Validate(value, Thread.CurrentThread.CurrentCulture).IsValid;

    /// <summary>
    /// Gets or sets whether delete command should be enabled.
    /// </summary>
    public bool IsDeleteEnabled
    {
        // The getter ignores the stored field and is true only for an unsaved user with Id 0; the
        // setter's value is never returned.
        get => Id == 0;
        set => this.RaiseAndSetIfChanged(ref _isDeleteEnabled, value);
    }

    /// <summary>
    /// Gets or sets the realname of the user.
    /// </summary>
    [Required(AllowEmptyStrings = false)]
    public string RealName
    {
        get => _realName;
        set
        {
            this.RaiseAndSetIfChanged(ref _realName, value);
            IsDirty = true;
        }
    }

    /// <summary>
    /// Gets or sets whether the account is locked and suspended.
    /// </summary>
    public bool Locked
    {
        get => _locked;
        set
        {
            this.RaiseAndSetIfChanged(ref _locked, value);
            IsDirty = true;
        }
    }

    /// <summary>
    /// Gets whether this user has been modified in some way.
    /// </summary>
    public bool IsDirty
    {
        get => _isDirty;
        set => this.RaiseAndSetIfChanged(ref _isDirty, value);
    }

    /// <summary>
    /// Gets or sets the default enterprise id of the user.
    /// </summary>
    [Required]
    public int? DefaultFkEnterprise
    {
        get => _defaultFkEnterprise;
        set
        {
            this.RaiseAndSetIfChanged(ref _defaultFkEnterprise, value);
            IsDirty = true;
        }
    }

    /// <summary>
    /// Gets or sets the default enterprise name of the user.
    /// </summary>
    public string DefaultEnterpriseName
    {
        // Changing the display name does not mark the user dirty, unlike DefaultFkEnterprise.
        get { return _defaultEnterpriseName; }
        set
        {
            this.RaiseAndSetIfChanged(ref _defaultEnterpriseName, value);
        }
    }

    /// <summary>
    /// Gets or sets the default language of this user.
    /// </summary>
    [Required(AllowEmptyStrings = false)]
    public string DefaultLanguage
    {
        get => _defaultLanguage;
        set
        {
            this.RaiseAndSetIfChanged(ref _defaultLanguage, value);
            IsDirty = true;
        }
    }

    /// <summary>
    /// Gets or sets the date of creation.
    /// </summary>
    public DateTime CreationDate
    {
        get => _creationDate;
        set
        {
            this.RaiseAndSetIfChanged(ref _creationDate, value);
            IsDirty = true;
        }
    }

    /// <summary>
    /// Gets or sets the date of the last login of the user.
    /// </summary>
    public DateTime? LastLoginDate
    {
        get => _lastLoginDate;
        set
        {
            this.RaiseAndSetIfChanged(ref _lastLoginDate, value);
            IsDirty = true;
        }
    }

    /// <summary>
    /// Gets or sets the date of the last password change of the user.
    /// </summary>
    public DateTime? LastPasswordChangedDate
    {
        get => _lastPasswordChangedDate;
        set
        {
            this.RaiseAndSetIfChanged(ref _lastPasswordChangedDate, value);
            IsDirty = true;
        }
    }

    /// <summary>
    /// Gets or sets the date of the last lockout of the user.
    /// </summary>
    public DateTime? LastLockoutDate
    {
        get => _lastLockoutDate;
        set
        {
            this.RaiseAndSetIfChanged(ref _lastLockoutDate, value);
            IsDirty = true;
        }
    }

    /// <summary>
    /// Gets or sets whether the user is selected in the ui.
    /// </summary>
    public bool IsSelected
    {
        get => _isSelected;
        // Selection is UI state only and does not mark the user dirty.
        set => this.RaiseAndSetIfChanged(ref _isSelected, value);
    }

    /// <summary>
    /// Gets or sets the enterprises the user is allowed to work with.
    /// </summary>
    [ValidatesViaMethod(AllowBlanks = true, AllowNull = true)]
    public ObservableCollectionExtended<EnterpriseViewModel> Enterprises
    {
        get => _enterprises;
        set => this.RaiseAndSetIfChanged(ref _enterprises, value);
    }

    /// <summary>
    /// Checks whether the list of enterprises is valid.
    /// </summary>
    public bool IsEnterprisesValid(ObservableCollectionExtended<EnterpriseViewModel> value) => value == null || value.Count > 0;

    /// <summary>
    /// Gets or sets the groups this user is member of.
    /// </summary>
    public ObservableCollectionExtended<GroupViewModel> Groups
    {
        get => _groups;
        set => this.RaiseAndSetIfChanged(ref _groups, value);
    }

    /// <summary>
    /// Queries the db for the linked model.
    /// </summary>
    public async Task LinkRelations(IEnumerable<EnterpriseViewModel> enterprises, IEnumerable<GroupViewModel> groups)
    {
        // Keeps only the supplied enterprises and groups whose ids the server lists for this user,
        // then snapshots them as the originals for later add/remove comparison.
        var user = await JlContext.Client.GetUser(Id);
        Enterprises = new ObservableCollectionExtended<EnterpriseViewModel>(enterprises.Where(t => user.SelectedEnterprises.Contains(t.Id)));
        Groups = new ObservableCollectionExtended<GroupViewModel>(groups.Where(t => user.SelectedGroups.Contains(t.Id)));
        OriginalEnterprises = Enterprises.ToArray();
        OriginalGroups = Groups.ToArray();
    }

    /// <summary>
    /// Gets the model and any (un-)linked records.
    /// </summary>
    public Triplet<User, List<Pair<DataRowState, int>>, List<Pair<DataRowState, int>>> GetDto()
    {
        // Each entry pairs a row state with an id, e.g. adding group 5 and removing group 7 gives
        // (Added, 5), (Deleted, 7); a null add or remove list contributes nothing.
        var groups = new List<Pair<DataRowState, int>>();
        var enterprises = new List<Pair<DataRowState, int>>();
        if (GroupsToAdd != null)
        {
            groups.AddRange(GroupsToAdd.Select(t => new Pair<DataRowState, int>(DataRowState.Added, t.Id)));
        }

        if (GroupsToRemove != null)
        {
            groups.AddRange(GroupsToRemove.Select(t => new Pair<DataRowState, int>(DataRowState.Deleted, t.Id)));
        }

        if (EnterprisesToAdd != null)
        {
            enterprises.AddRange(EnterprisesToAdd.Select(t => new Pair<DataRowState, int>(DataRowState.Added, t.Id)));
        }

        if (EnterprisesToRemove != null)
        {
            enterprises.AddRange(EnterprisesToRemove.Select(t => new Pair<DataRowState, int>(DataRowState.Deleted, t.Id)));
        }

        Model.Id = Id;
        Model.Email = Email;
        Model.RealName = RealName;
        Model.Locked = Locked;
        Model.CreationDate = CreationDate;
        Model.LastLoginDate = LastLoginDate;
        Model.LastPasswordChangedDate = LastPasswordChangedDate;
        Model.LastLockoutDate = LastLockoutDate;
        // Throws InvalidOperationException if no default enterprise is set, so validation must
        // pass before calling this.
        Model.DefaultFkEnterprise = DefaultFkEnterprise.Value;
        Model.DefaultLanguage = DefaultLanguage;
        // The returned model is the same instance held in Model, now overwritten with the current
        // values.
        return new Triplet<User, List<Pair<DataRowState, int>>, List<Pair<DataRowState, int>>>(Model, groups, enterprises);
    }
}

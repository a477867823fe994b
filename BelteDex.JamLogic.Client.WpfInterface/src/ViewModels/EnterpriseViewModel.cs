/*
 * Wraps an Enterprise model for editing in the WPF client. The constructor copies the model's
 * values into private fields, turning missing options into defaults, and builds a view model for
 * each trusted enterprise. Editable properties raise change notifications and set IsDirty.
 * LinkRelations fills Users from the server's member list for this Id. GetDto writes the edited
 * values back into the same model and pairs it with the trust changes to add or delete.
 */
using DynamicData.Binding;
using ReactiveUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Data;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Security;
using System.Threading.Tasks;
using BelteDex.JamLogic.Model;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
	public class EnterpriseViewModel : ReactiveValidatedObject
	{
        /// <summary>
        /// Fields are filled directly rather than through the setters, so a new instance starts
        /// with IsDirty false.
        /// </summary>
        public EnterpriseViewModel(SecurityManagerViewModel securityVm, Enterprise model)
        {
            SecurityVm = securityVm;
            Model = model;
            _name = model.Name;
            Id = model.Id;
            _timeZone = model.TimeZone;
            _isMember = model.IsMember;
            _canUncheckCameraFiveMinute = model.CanUncheckCameraFiveMinute;
            // A missing Options object gives the enum's zero value.
            _specialPerms = model.Options?.SpecialPerms ?? 0;
            _customGoogleApiKey = model.Options?.CustomApiKeys?.CustomGoogleApiKey;
            _customHereApiKey = model.Options?.CustomApiKeys?.CustomHereApiKey;
            _customHereAppCode = model.Options?.CustomApiKeys?.CustomHereAppCode;
            _customTomTomApiKey = model.Options?.CustomApiKeys?.CustomTomTomApiKey;
            _useHereRoutingApiV7 = model.Options?.CustomApiKeys?.UseHereRoutingApiV7 ?? false;
            // Each trusted enterprise gets its own view model sharing SecurityVm, so the
            // constructor recurses through any trusts those models carry.
            TrustedEnterprises = new ObservableCollectionExtended<EnterpriseViewModel>(model.TrustedEnterprises.Select(t => new EnterpriseViewModel(SecurityVm, t)));

            // Options are disabled for the topmost Enterprise (Id=0)
            if (model.Id == 0)
            {
                IsOptionsEnabled = false;
            }
            else
            {
                IsOptionsEnabled = true;
            }
        }

        public SecurityManagerViewModel SecurityVm { get; protected set; }
        public Enterprise Model { get; set; }

        public int Id { get; set; }
        /// <summary>
        /// Set by callers. GetDto sends each Id here as an Added change and each Id in
        /// EnterpriseTrustsToRemove as a Deleted change. A null array adds nothing.
        /// </summary>
        public EnterpriseViewModel[] EnterpriseTrustsToAdd { get; set; }
        public EnterpriseViewModel[] EnterpriseTrustsToRemove { get; set; }
        public EnterpriseViewModel[] OriginalEnterpriseTrusts { get; set; }

        /// <summary>
        /// With AllowEmptyStrings false, DataAnnotations rejects null, empty and whitespace-only
        /// names. The same holds for TimeZone.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Name
        {
            get => _name;
            set
            {
                // IsDirty is set after any assignment, even one that leaves the value as it was.
                // The other editable setters follow the same pattern.
                this.RaiseAndSetIfChanged(ref _name, value);
                IsDirty = true;
            }
        }
        [Required(AllowEmptyStrings = false)]
        public string TimeZone
        {
            get => _timeZone;
            set
            {
                this.RaiseAndSetIfChanged(ref _timeZone, value);
                IsDirty = true;
            }
        }
        public bool IsMember
        {
            get => _isMember;
            set
            {
                this.RaiseAndSetIfChanged(ref _isMember, value);
                IsDirty = true;
            }
        }

        /// <summary>
        /// IsOptionsEnabled and IsDirty are UI state, not enterprise data, so their setters do not
        /// mark the object dirty.
        /// </summary>
        public bool IsOptionsEnabled
        {
            get => _isOptionsEnabled;
            set => this.RaiseAndSetIfChanged(ref _isOptionsEnabled, value);
        }

        private string _name;
        private string _timeZone;
        private bool _isMember;
        private bool _isOptionsEnabled;


        public EnterpriseSpecialPerms SpecialPerms
        {
            get => _specialPerms;
            set
            {
                this.RaiseAndSetIfChanged(ref _specialPerms, value);
                IsDirty = true;
            }
        }

        public bool CanUncheckCameraFiveMinute
        {
            get => _canUncheckCameraFiveMinute;
            set
            {
                this.RaiseAndSetIfChanged(ref _canUncheckCameraFiveMinute, value);
                IsDirty = true;
            }
        }

        private EnterpriseSpecialPerms _specialPerms;
        private bool _canUncheckCameraFiveMinute;
        private bool _isDirty;

        public bool IsDirty
        {
            get => _isDirty;
            set => this.RaiseAndSetIfChanged(ref _isDirty, value);
        }

        public string CustomGoogleApiKey
        {
            get => _customGoogleApiKey;
            set
            {
                this.RaiseAndSetIfChanged(ref _customGoogleApiKey, value);
                IsDirty = true;
            }
        }

        public string CustomHereApiKey
        {
            get => _customHereApiKey;
            set
            {
                this.RaiseAndSetIfChanged(ref _customHereApiKey, value);
                IsDirty = true;
            }
        }

        public string CustomHereAppCode
        {
            get => _customHereAppCode;
            set
            {
                this.RaiseAndSetIfChanged(ref _customHereAppCode, value);
                IsDirty = true;
            }
        }

        public string CustomTomTomApiKey
        {
            get => _customTomTomApiKey;
            set
            {
                this.RaiseAndSetIfChanged(ref _customTomTomApiKey, value);
                IsDirty = true;
            }
        }

        private string _customGoogleApiKey;
        private string _customHereApiKey;
        private string _customHereAppCode;
        private string _customTomTomApiKey;
        private bool _useHereRoutingApiV7;

        public bool UseHereRoutingApiV7
        {
            get => _useHereRoutingApiV7;
            set
            {
                this.RaiseAndSetIfChanged(ref _useHereRoutingApiV7, value);
                IsDirty = true;
            }
        }

        public ObservableCollectionExtended<EnterpriseViewModel> TrustedEnterprises { get; set; }
        public ObservableCollectionExtended<UserViewModel> Users { get; set; }

        /// <summary>
        /// Asks the server which user ids belong to this organization's Id, then keeps only the
        /// matching entries from the supplied users. Users is replaced with a new collection rather
        /// than updated in place.
        /// </summary>
        public async Task LinkRelations(IEnumerable<UserViewModel> users)
        {
            List<int> userIds = await JlContext.Client.GetUsersForOrganization(Id);
            Users = new ObservableCollectionExtended<UserViewModel>(users.Where(t => userIds.Contains(t.Id)));
        }

		/// <summary>
		/// Returns the model with the edits written into it, paired with a list of (row state,
		/// trusted enterprise Id) changes. Adds come before deletes.
		/// </summary>
		public Pair<Enterprise, List<Pair<DataRowState, int>>> GetDto()
		{
            // Trusted Enterprise adds and deletes
            List<Pair<DataRowState, int>> trustsToAddAndRemove = new List<Pair<DataRowState, int>>();
			if (EnterpriseTrustsToAdd != null)
			{
                trustsToAddAndRemove.AddRange(EnterpriseTrustsToAdd.Select(t => new Pair<DataRowState, int>(DataRowState.Added, t.Id)));
            }
			if (EnterpriseTrustsToRemove != null)
			{
                trustsToAddAndRemove.AddRange(EnterpriseTrustsToRemove.Select(t => new Pair<DataRowState, int>(DataRowState.Deleted, t.Id)));
            }

			// Options
			Model.CanUncheckCameraFiveMinute = CanUncheckCameraFiveMinute;
			Model.IsMember = IsMember;
			Model.Name = Name;
			Model.Id = Id;
			Model.TimeZone = TimeZone;
            // Options is replaced, not updated. Only SpecialPerms, and CustomApiKeys when the
            // check below passes, end up on the returned model.
            Model.Options = new EnterpriseOptions
			{
				SpecialPerms = SpecialPerms,
			};

			// External API keys -- only send if any are set
			if (!string.IsNullOrWhiteSpace(CustomGoogleApiKey) ||
				!string.IsNullOrWhiteSpace(CustomHereApiKey) ||
				!string.IsNullOrWhiteSpace(CustomHereAppCode) ||
				!string.IsNullOrWhiteSpace(CustomTomTomApiKey) ||
				UseHereRoutingApiV7)
			{
				// Blank or whitespace-only keys become null, and a false routing flag becomes
				// null. If only a TomTom key is set, the object carries that key and nulls for
				// everything else.
				Model.Options.CustomApiKeys = new ExternalApiKeys
				{
					CustomGoogleApiKey = string.IsNullOrWhiteSpace(CustomGoogleApiKey) ? null : CustomGoogleApiKey,
					CustomHereApiKey = string.IsNullOrWhiteSpace(CustomHereApiKey) ? null : CustomHereApiKey,
					CustomHereAppCode = string.IsNullOrWhiteSpace(CustomHereAppCode) ? null : CustomHereAppCode,
					CustomTomTomApiKey = string.IsNullOrWhiteSpace(CustomTomTomApiKey) ? null : CustomTomTomApiKey,
					UseHereRoutingApiV7 = UseHereRoutingApiV7 ? true : null
				};
			}

			// The returned Enterprise is the same instance given to the constructor, so callers
			// holding that model see these writes too.
			return new Pair<Enterprise, List<Pair<DataRowState, int>>>(Model, trustsToAddAndRemove);
		}
	}
}

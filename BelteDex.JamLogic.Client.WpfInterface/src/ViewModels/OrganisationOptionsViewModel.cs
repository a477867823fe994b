/*
 * The constructor builds a second EnterpriseViewModel over the same SecurityVm and Model and
 * copies the special permissions and custom map-service settings into it, so edits made in the
 * dialog go to that copy. The member list is a separate collection filled from enterprise.Users.
 * RemoveMember takes the selected member out of that collection only, and is enabled only while a
 * member is selected. Ok and Cancel set Window.Result to true or false, and Dispose disposes the
 * three commands.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Backs OrganisationOptionsWindow: edits a copy of an organisation's options and its member
    /// list. The security manager applies the copy when EnterpriseVm is dirty and drops the users
    /// missing from OrganisationMembers.
    /// </summary>
    public class OrganisationOptionsViewModel : ReactiveObject, IViewModel, IDisposable
    {
        private UserViewModel _selectedMember;

        public OrganisationOptionsViewModel(EnterpriseViewModel enterprise)
        {
            // Only the listed properties are copied values; the model object passed in is the same
            // instance the original holds.
            EnterpriseVm = new EnterpriseViewModel(enterprise.SecurityVm, enterprise.Model)
            {
                SpecialPerms = enterprise.SpecialPerms,
                CustomGoogleApiKey = enterprise.CustomGoogleApiKey,
                CustomHereApiKey = enterprise.CustomHereApiKey,
                CustomHereAppCode = enterprise.CustomHereAppCode,
                CustomTomTomApiKey = enterprise.CustomTomTomApiKey,
                UseHereRoutingApiV7 = enterprise.UseHereRoutingApiV7
            };
            // The copy starts clean: only edits made in the dialog mark it dirty.
            EnterpriseVm.IsDirty = false;
            // A null Users collection gives an empty member list instead of an exception.
            OrganisationMembers = new ObservableCollection<UserViewModel>(enterprise.Users ?? Enumerable.Empty<UserViewModel>());

            // Because the collection is new, removing a member leaves enterprise.Users unchanged.
            RemoveMember = ReactiveCommand.Create(() => { OrganisationMembers.Remove(SelectedMember); },
                this.WhenAnyValue(t => t.SelectedMember).Select(t => t != null));
            Ok = ReactiveCommand.Create(() => { Window.Result = true; });
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
        }

        public IWindow Window { get; set; }

        public EnterpriseViewModel EnterpriseVm { get; }

        public ObservableCollection<UserViewModel> OrganisationMembers { get; }

        public UserViewModel SelectedMember
        {
            get => _selectedMember;
            set => this.RaiseAndSetIfChanged(ref _selectedMember, value);
        }

        public ReactiveCommand<Unit, Unit> RemoveMember { get; }
        public ReactiveCommand<Unit, Unit> Ok { get; }
        public ReactiveCommand<Unit, Unit> Cancel { get; }

        /// <summary>
        /// Only the commands are disposed; EnterpriseVm and OrganisationMembers are left as they
        /// are.
        /// </summary>
        public void Dispose()
        {
            RemoveMember.Dispose();
            Ok.Dispose();
            Cancel.Dispose();
        }
    }
}

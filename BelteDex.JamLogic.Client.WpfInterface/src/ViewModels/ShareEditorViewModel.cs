/*
 * Shares a set of containers with every other organization the client knows. The constructor
 * builds one EnterpriseShare row per organization, the user checks rows and picks permissions, and
 * Save sends the same checked list for each container. Rows start unchecked with ReadOnly
 * permission.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Security;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Shares the given containers with other organizations: Save sends, for each container, the
    /// checked organizations with their permission.
    /// </summary>
    public class ShareEditorViewModel : ReactiveObject, IViewModel
    {
        public ShareEditorViewModel(ShareEditorArgs args)
        {
            Containers = args.Containers;
            // This is null when no organization is selected; then no Id matches it and every
            // organization gets a row.
            var ownId = JlContext.Client.SelectedEnterprise?.Id;
            // A snapshot sorted by name: organizations added to the client later do not appear.
            Shares = JlContext.Client.Enterprises.Items
                .Where(e => e.Id != ownId)
                .OrderBy(e => e.Name)
                .Select(e => new EnterpriseShare(e))
                .ToList();
            Save = ReactiveCommand.CreateFromTask(async () =>
            {
                // Unchecked rows are left out. With three rows, of which one is checked as
                // ReadWrite, the list holds a single pair of that Id and ReadWrite.
                var shares = Shares.Where(s => s.IsShared)
                    .Select(s => new KeyValuePair<int, SharePermission>(s.Enterprise.Id, s.Permission))
                    .ToList();
                // One call per container, each awaited in turn. If a call throws, the later
                // containers are not sent and Result is not set. The selected folder is read again
                // at each call.
                foreach (var container in Containers)
                {
                    await JlContext.Client.SaveShares(container.Id, JlContext.Application.SelectedFolder, shares);
                }
                Window.Result = true;
            });
            Cancel = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public IWindow Window { get; set; }

        public List<ContainerBase> Containers { get; }

        public List<EnterpriseShare> Shares { get; }

        public IEnumerable<SharePermission> Permissions { get; } = new[] { SharePermission.ReadWrite, SharePermission.ReadOnly };

        public ReactiveCommand<Unit, Unit> Save { get; }
        public ReactiveCommand<Unit, Unit> Cancel { get; }

        /// <summary>
        /// One organization the containers can be shared with.
        /// </summary>
        public class EnterpriseShare : ReactiveObject
        {
            private bool _isShared;
            private SharePermission _permission = SharePermission.ReadOnly;

            public EnterpriseShare(Enterprise enterprise)
            {
                Enterprise = enterprise;
            }

            public Enterprise Enterprise { get; }

            public bool IsShared
            {
                get => _isShared;
                set => this.RaiseAndSetIfChanged(ref _isShared, value);
            }

            public SharePermission Permission
            {
                get => _permission;
                set => this.RaiseAndSetIfChanged(ref _permission, value);
            }
        }
    }
}

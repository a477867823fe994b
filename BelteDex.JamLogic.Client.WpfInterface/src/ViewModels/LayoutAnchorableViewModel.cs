/*
 * Wraps an AvalonDock anchorable panel so the UI can bind to its visibility and delete it.
 * IsVisible starts from the panel's hidden state, and each later value shows or hides the panel.
 * Delete asks for confirmation, then closes the panel and drops this wrapper from the parent's
 * DeviceLists.
 */
using System.Reactive.Linq;
using AvalonDock.Layout;
using ReactiveUI;
using TaskDialogInterop;
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class LayoutAnchorableViewModel : ReactiveObject
    {
        private readonly LayoutAnchorable _anchorable;
        private bool _isVisible;
        private DeviceListManagerViewModel _parentVm;
        public string Name { get; set; }

        public bool IsVisible
        {
            get => _isVisible;
            set => this.RaiseAndSetIfChanged(ref _isVisible, value);
        }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> Delete { get; private set; }

        public LayoutAnchorableViewModel(LayoutAnchorable anchorable,DeviceListManagerViewModel parentVm)
        {
            _anchorable = anchorable;
            Name = _anchorable.Title;
            _isVisible = !_anchorable.IsHidden;
            _parentVm = parentVm;
            // WhenAny also emits the current value first, so the panel is shown or hidden once
            // right away to match IsVisible.
            this.WhenAny(model => model.IsVisible, t => t.Value).SubscribeEx(t =>
            {
                if (t)
                {
                    _anchorable.Show();
                }
                else
                {
                    _anchorable.Hide();
                }
            });
            Delete = ReactiveCommand.Create(() =>
            {
                // Any result other than Yes, such as No or dismissing the dialog, leaves the panel
                // open and the list unchanged.
                if (JlContext.MessageBox.Show(string.Format(LocalizationResource.AreYouSureDelete,Name), LocalizationResource.Warning,
                    TaskDialogCommonButtons.YesNo, TaskDialogIcon.Warning) !=
                    TaskDialogSimpleResult.Yes) return;
                _anchorable.Close();
                _parentVm.DeviceLists.Remove(this);

            });
        }
    }
}

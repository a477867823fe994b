using System.Windows;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;

namespace BelteDex.JamLogic.Client.WpfInterface.Views.Base
{
    /// <summary>
    /// Base of the client's windows: takes its view model as DataContext and gives the view model
    /// the window (IWindow) through which it shows, answers and closes it.
    /// </summary>
    public class JamLogicWindow : Window, IWindow
    {
        private static JamLogicWindow _currentWindow;
        private bool? _result;
        private bool _isModal;
        private bool _isClosed;

        /// <summary>
        /// For windows with no view model, such as the main window.
        /// </summary>
        protected JamLogicWindow()
        {
            Activated += (_, _) => _currentWindow = this;
            Closed += (_, _) =>
            {
                _isClosed = true;
                if (_currentWindow == this)
                {
                    _currentWindow = Owner as JamLogicWindow;
                }
            };
        }

        public JamLogicWindow(IViewModel viewModel)
            : this()
        {
            DataContext = viewModel;
            viewModel.Window = this;
        }

        /// <summary>
        /// The last activated client window that is still open; the owner of dialogs and messages.
        /// </summary>
        public static Window CurrentWindow => _currentWindow;

        /// <summary>
        /// The WPF window itself, for code that needs a Window as owner.
        /// </summary>
        public object Handle => this;

        /// <summary>
        /// Setting a result on a shown window closes it, as DialogResult does for a dialog.
        /// </summary>
        public bool? Result
        {
            get => _result;
            set
            {
                _result = value;
                if (!value.HasValue || _isClosed || !IsVisible)
                {
                    return;
                }

                if (_isModal)
                {
                    DialogResult = value;
                }
                else
                {
                    Close();
                }
            }
        }

        public void CloseWindow()
        {
            if (!_isClosed)
            {
                Close();
            }
        }

        public void ShowModeless()
        {
            Show();
        }

        public void ShowModalWindow()
        {
            ShowModal();
        }

        public bool? ShowModal()
        {
            return ShowDialogOwnedBy(CurrentWindow);
        }

        /// <summary>
        /// Modal over the main window rather than over the current window.
        /// </summary>
        public bool? ShowFullModal()
        {
            return ShowDialogOwnedBy(Application.Current.MainWindow);
        }

        public object GetDataContext()
        {
            return DataContext;
        }

        private bool? ShowDialogOwnedBy(Window owner)
        {
            if (Owner == null && owner != null && owner != this && owner.IsVisible)
            {
                Owner = owner;
            }

            _isModal = true;
            ShowDialog();
            return _result;
        }
    }
}

/*
 * A bindable palette entry that holds a color value and a tooltip. Only IsSelected raises
 * PropertyChanged, and only when its value changes, so later changes to Color or ToolTip do not
 * refresh bindings.
 */
using System.ComponentModel;

namespace BelteDex.JamLogic.MultiEngine.ViewModels
{
    public class ColorViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Entries start unselected. ColorPaletteViewModel sets IsSelected afterwards.
        /// </summary>
        public ColorViewModel(uint colorValue, string tooltip)
        {
            Color = colorValue;
            ToolTip = tooltip;
        }

        public uint Color { get; set; }
        public string ToolTip { get; set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value) return;
                _isSelected = value;
                SendPropertyChanged("IsSelected");
            }
        }
    }
}

/*
 * Wraps a ColorPalette for data binding by building a default entry plus one ColorViewModel per
 * palette color, each with a localized tooltip. It tracks both the selected color code and the
 * color value to display. SelectColor keeps these consistent: it falls back to code 0, the default
 * entry, for any code the palette rejects, then updates the IsSelected flag of the default entry
 * and of every palette entry. Each setter raises PropertyChanged only when its value actually
 * changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using BelteDex.JamLogic.MultiEngine;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.MultiEngine.Localization;

namespace BelteDex.JamLogic.MultiEngine.ViewModels
{
    public class ColorPaletteViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public ColorPaletteViewModel(ColorType colorType, uint defaultColor, ColorPalette palette)
        {
            ColorType = colorType;
            ColorPalette = palette;

            // The top byte of the default color is always forced to 0xFF. The tooltip reads
            // Transparent for background palettes and Default for any other type.
            DefaultColor = new ColorViewModel(defaultColor | 0xFF000000, colorType == ColorType.Background ? LocalizationResource.Transparent : LocalizationResource.Default)
            {
                IsSelected = true
            };
            SelectedColorCode = 0; // default
            // Code 0 pairs with the default entry's color, the same pairing that SelectColor
            // restores when it falls back.
            SelectedColor = DefaultColor.Color;

            var colors = new List<ColorViewModel>(palette.ColorCount);
            // Each tooltip is looked up by the color's ResourceName in the localization resources,
            // so a missing resource gives a null tooltip. New entries start unselected.
            colors.AddRange(palette.Colors.Select(color => new {color, tooltip = LocalizationResource.ResourceManager.GetString(color.ResourceName)}).Select(t => new ColorViewModel(t.color.ColorValue, t.tooltip)));
            Colors = colors;
        }

        private uint _selectedColorCode;
        public uint SelectedColorCode
        {
            get { return _selectedColorCode; }
            set
            {
                if (_selectedColorCode == value) return;
                _selectedColorCode = value;
                SendPropertyChanged("SelectedColorCode");
            }
        }

        private uint _selectedColor;
        public uint SelectedColor
        {
            get { return _selectedColor; }
            set
            {
                if (_selectedColor == value) return;
                _selectedColor = value;
                SendPropertyChanged("SelectedColor");
            }
        }

        public void SelectColor(uint colorCode)
        {
            // A code the palette rejects is treated as 0. For example, SelectColor(5) with 5
            // invalid sets the code to 0, shows DefaultColor.Color and flags the default entry.
            SelectedColorCode = ColorPalette.IsValidColor(colorCode) ? colorCode : 0;

            if (SelectedColorCode == 0)
            {
                SelectedColor = DefaultColor.Color;
                DefaultColor.IsSelected = true;
            }
            else
            {
                // The code itself becomes the displayed color, so valid codes are used directly as
                // color values.
                SelectedColor = colorCode;
                DefaultColor.IsSelected = false;
            }
            foreach (ColorViewModel model in Colors)
            {
                // Entries are matched by value, so every entry whose Color equals the code is
                // flagged and all others are cleared.
                model.IsSelected = (model.Color == SelectedColorCode);
            }
        }

        private bool _isEditing;
        public bool IsEditing
        {
            get { return _isEditing; }
            set
            {
                if (_isEditing == value) return;
                _isEditing = value;
                SendPropertyChanged("IsEditing");
            }
        }
        public bool AllowCustomColors
        {
            get
            {
                return ColorPalette.AllowCustomColors;
            }
        }

        public string ColorPaletteName
        {
            get
            {
                // Combines the color type and palette name, so a Background palette named Basic
                // yields "Background_Basic".
                return string.Format("{0}_{1}", ColorType, ColorPalette.Name);
            }
        }

        #region Properties
        public ColorType ColorType { get; protected set; }
        public ColorPalette ColorPalette { get; protected set; }
        public ColorViewModel DefaultColor { get; protected set; }
        public IEnumerable<ColorViewModel> Colors { get; protected set; }
        #endregion
    }
}

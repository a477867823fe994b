using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Templates;
using BelteDex.JamLogic.MultiEngine;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.MultiEngine.ViewModels;

namespace BelteDex.JamLogic.MultiControl.WPF.ViewModels
{
    /// <summary>
    /// What VmsEditorControl drives: a MultiScriptEditor (009 does the editing) plus the caret
    /// blink, caps lock, and the adapters from the editor's toolbar view models to editor calls.
    /// The editor's property notices are passed on under the same names; MultiString is also
    /// announced as MultiScript, and CarretPos as the caret's screen position.
    /// </summary>
    public class VmsEditorViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Beacon flashes per minute; the editor accepts 60 to 120.
        /// </summary>
        private const int BeaconFrequency = 60;

        private static readonly TimeSpan CarretBlinkTime = TimeSpan.FromMilliseconds(500);

        private readonly DispatcherTimer _carretTimer;
        private MultiScriptEditor _editor;
        private Visibility _carretVisibility = Visibility.Visible;
        private bool _capsLock = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public VmsEditorViewModel()
        {
            _carretTimer = new DispatcherTimer { Interval = CarretBlinkTime };
            _carretTimer.Tick += (sender, args) =>
                CarretVisibility = CarretVisibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;

            SetEditor(new MultiScriptEditor());
        }

        private void SendPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Swaps in a new editor and refreshes every binding on this view model.
        /// </summary>
        private void SetEditor(MultiScriptEditor editor)
        {
            if (_editor != null)
            {
                _editor.PropertyChanged -= EditorPropertyChanged;
            }

            _editor = editor;
            _editor.PropertyChanged += EditorPropertyChanged;
            SendPropertyChanged(string.Empty);
        }

        private void EditorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SendPropertyChanged(e.PropertyName);

            switch (e.PropertyName)
            {
                case nameof(MultiScriptEditor.MultiString):
                    SendPropertyChanged(nameof(MultiScript));
                    break;

                case nameof(MultiScriptEditor.CarretPos):
                    SendPropertyChanged(nameof(CarretLeft));
                    SendPropertyChanged(nameof(CarretTop));
                    SendPropertyChanged(nameof(CarretHeight));
                    break;
            }
        }

        #region State

        /// <summary>
        /// Setting it starts a new editor on the current message.
        /// </summary>
        public MultiParameters MultiParameters
        {
            get => _editor.MultiParameters;
            set
            {
                if (value == null || value == _editor.MultiParameters)
                {
                    return;
                }

                SetEditor(new MultiScriptEditor(value, _editor.VmsTemplate, new List<Module>(), _editor.MultiString));
            }
        }

        /// <summary>
        /// Setting it starts a new editor on the current message.
        /// </summary>
        public VmsTemplate VmsTemplate
        {
            get => _editor.VmsTemplate;
            set
            {
                if (value == null || value == _editor.VmsTemplate)
                {
                    return;
                }

                SetEditor(new MultiScriptEditor(_editor.MultiParameters, value, new List<Module>(), _editor.MultiString));
            }
        }

        /// <summary>
        /// The message as MULTI text. Setting it loads the text into the editor (it must parse).
        /// </summary>
        public string MultiScript
        {
            get => _editor.MultiString;
            set => _editor.LoadScript(value);
        }

        public List<Graphic> Graphics => _editor.Graphics;

        /// <summary>
        /// The editor's rendering of the current page only.
        /// </summary>
        public Sequence Sequence => _editor.Sequence;

        public int PageIndex => _editor.PageIndex;

        public int CurrentFont => _editor.CurrentFont;

        public bool CapsLock
        {
            get => _capsLock;
            set
            {
                if (value == _capsLock)
                {
                    return;
                }

                _capsLock = value;
                SendPropertyChanged(nameof(CapsLock));
            }
        }

        /// <summary>
        /// The editor's user setting, so it is shared by every editor.
        /// </summary>
        public bool AutoFontEnabled
        {
            get => _editor.AutoFontEnabled;
            set => _editor.AutoFontEnabled = value;
        }

        #endregion

        #region Caret

        public Visibility CarretVisibility
        {
            get => _carretVisibility;
            set
            {
                if (value == _carretVisibility)
                {
                    return;
                }

                _carretVisibility = value;
                SendPropertyChanged(nameof(CarretVisibility));
            }
        }

        /// <summary>
        /// Caret position and height in the screen units of the control's canvas (8 per sign pixel,
        /// card gaps included), for the template's caret.
        /// </summary>
        public double CarretLeft => _editor.CarretPos == null ? 0 : VmsControlViewModel.GetRealX(_editor.CarretPos.X, _editor.VmsTemplate) * VmsControlViewModel.PixelSize;

        public double CarretTop => _editor.CarretPos == null ? 0 : VmsControlViewModel.GetRealY(_editor.CarretPos.Y, _editor.VmsTemplate) * VmsControlViewModel.PixelSize;

        public double CarretHeight => _editor.CarretPos == null ? 0 : _editor.CarretPos.Height * VmsControlViewModel.PixelSize;

        /// <summary>
        /// Shows the caret and starts it blinking.
        /// </summary>
        public void StartCarret()
        {
            CarretVisibility = Visibility.Visible;
            _carretTimer.Start();
        }

        /// <summary>
        /// Stops the blinking and leaves the caret as it is.
        /// </summary>
        public void StopCarret()
        {
            _carretTimer.Stop();
        }

        #endregion

        #region Editing and navigation

        public void NewMessage() => _editor.NewMessage();

        public void AddChar(char ch) => _editor.AddChar(ch);

        public void AddLine() => _editor.AddLine();

        public void Backspace() => _editor.Backspace();

        public void Delete() => _editor.Delete();

        public void Home() => _editor.Home();

        public void End() => _editor.End();

        public void PreviousChar() => _editor.PreviousChar();

        public void NextChar() => _editor.NextChar();

        public void PreviousLine() => _editor.PreviousLine();

        public void NextLine() => _editor.NextLine();

        public void PreviousPage() => _editor.PreviousPage();

        public void NextPage() => _editor.NextPage();

        public void AddPage() => _editor.AddPage();

        public void ErasePage() => _editor.ErasePage();

        /// <summary>
        /// x and y are in sign pixels.
        /// </summary>
        public void MouseDown(double x, double y) => _editor.MouseDown(x, y);

        #endregion

        #region Attributes and special tags

        public void SetAlignment(JustificationLine alignment) => _editor.SetAlignment(alignment);

        public void SetJustification(JustificationPage justification) => _editor.SetJustification(justification);

        public void SetCharSpacing(int charSpacing) => _editor.SetCharSpacing(charSpacing);

        public void SetLineSpacing(int lineSpacing) => _editor.SetLineSpacing(lineSpacing);

        public void SetFlashTime(double flash) => _editor.SetFlashTime(flash);

        public void SetTimeOn(double time) => _editor.SetTimeOn(time);

        public void SetTimeOff(double time) => _editor.SetTimeOff(time);

        public void SetFont(int font) => _editor.SetFont(font);

        public void SetWordSpacing(int spacing) => _editor.SetWordSpacing(spacing);

        /// <summary>
        /// Off removes the page's beacon tag.
        /// </summary>
        public void SetBeacons(BeaconMode mode)
        {
            if (mode == BeaconMode.Off)
            {
                _editor.RemoveBeacons();
            }
            else
            {
                _editor.AddBeacons(mode, BeaconFrequency);
            }
        }

        /// <summary>
        /// None removes the annulus bits from the page's conspicuity; the diagonals are kept.
        /// </summary>
        public void SetAnulus(ConspicuityFlags mode)
        {
            if (mode == ConspicuityFlags.None)
            {
                _editor.RemoveSpeedAnnulus();
            }
            else
            {
                _editor.AddSpeedAnnulus(mode);
            }
        }

        /// <summary>
        /// None removes the diagonal bits from the page's conspicuity; the annulus is kept.
        /// </summary>
        public void SetDiagonals(ConspicuityFlags mode)
        {
            if (mode == ConspicuityFlags.None)
            {
                _editor.RemoveDiagonals();
            }
            else
            {
                _editor.AddDiagonals(mode);
            }
        }

        public void AddAutoFont() => _editor.AddAutoFont();

        public void RemoveAutoFont() => _editor.RemoveAutoFont();

        #endregion

        #region Toolbar view-model adapters

        /// <summary>
        /// Inserts the live field of the format's subtype at the caret. A server variable is a page
        /// tag holding the request; a route time needs a route device, which comes through the
        /// SelectRoute command instead.
        /// </summary>
        public void AddFormat(MultiFormatViewModel format)
        {
            if (format == null)
            {
                return;
            }

            switch (format.SubType)
            {
                case MultiFormatSubType.ServerVariable:
#pragma warning disable CS0612 // the editor marks it obsolete but still writes the tag
                    _editor.AddServerVariable(format.Request);
#pragma warning restore CS0612
                    break;

                case MultiFormatSubType.RouteTime:
                    break;

                default:
                    _editor.AddFormat((int)format.SubType);
                    break;
            }
        }

        /// <summary>
        /// Off turns the line's moving text back into plain text. The rate is in seconds (0.1 to
        /// 1.0) and the tag counts tenths, so 0.3 gives 3.
        /// </summary>
        public void ApplyMovingText(MovingTextViewModel movingText)
        {
            if (movingText == null)
            {
                return;
            }

            if (movingText.Type == MovingTextType.Off)
            {
                _editor.RemoveMovingText();
            }
            else
            {
                _editor.AddMovingText(movingText.Type, movingText.Direction, (int)Math.Round(movingText.Rate * 10));
            }
        }

        /// <summary>
        /// Puts the page's display condition in place: none, a radar speed range, or I/O inputs.
        /// Returns false, leaving the page as it was, when there is no condition or the speed range
        /// is one the editor rejects (outside 0 to 255, or minimum above maximum).
        /// </summary>
        public bool ApplyPageCondition(PageConditionViewModel pageCondition)
        {
            if (pageCondition == null)
            {
                return false;
            }

            switch (pageCondition.Type)
            {
                case PageConditionType.Radar:
                    // SpeedUnitType and RadarTriggerUnits number the units the other way round.
                    var units = pageCondition.SpeedUnit == SpeedUnitType.Mph ? RadarTriggerUnits.MpH : RadarTriggerUnits.KmH;
                    try
                    {
                        _editor.AddRadarTrigger(pageCondition.MinSpeed, pageCondition.MaxSpeed, units);
                    }
                    catch (ArgumentException)
                    {
                        return false;
                    }
                    break;

                case PageConditionType.Io:
                    _editor.AddAlarmTrigger((Alarms)(int)pageCondition.IoValue);
                    break;

                default:
                    _editor.RemoveRadarTrigger();
                    _editor.RemoveAlarmTrigger();
                    break;
            }

            return true;
        }

        /// <summary>
        /// Applies the palette's selected colour to the role the palette is for.
        /// </summary>
        public void ApplyColor(ColorPaletteViewModel colorPalette)
        {
            if (colorPalette == null)
            {
                return;
            }

            switch (colorPalette.ColorType)
            {
                case ColorType.Foreground:
                    _editor.SetForeground(colorPalette.SelectedColorCode);
                    break;

                case ColorType.Background:
                    _editor.SetBackground(colorPalette.SelectedColorCode);
                    break;

                case ColorType.PageBackground:
                    _editor.SetPageBackground(colorPalette.SelectedColorCode);
                    break;
            }
        }

        /// <summary>
        /// Selects a colour picked outside the palette, then applies it as ApplyColor does. A
        /// palette without custom colours falls back to its default entry.
        /// </summary>
        public void ApplyCustomColor(uint color, ColorPaletteViewModel colorPalette)
        {
            if (colorPalette == null)
            {
                return;
            }

            colorPalette.SelectColor(color);
            ApplyColor(colorPalette);
        }

        #endregion

        #region Can-execute flags

        public bool MovingTextCanExecute => _editor.IsCompatibleMovingTextLine();

        public bool AddPageCanExecute => _editor.MultiScript.Pages.Count < _editor.MultiParameters.MaxPages;

        public bool ErasePageCanExecute => _editor.MultiScript.Pages.Count > 1;

        public bool PreviousPageCanExecute => !_editor.IsFirstPage;

        public bool NextPageCanExecute => !_editor.IsLastPage;

        #endregion
    }
}

/*
 * Edits a radar speed trailer's configuration and moves it to the device or to a USB stick: speed
 * thresholds, trigger speeds, four bitmaps, beacon mode and speed unit. A read launches a
 * display-info task and then a status task, and the results come back on the client's result
 * stream filtered to this device. A send launches a trigger-set task, and an export writes a
 * binary STTG.CFG file to a FAT removable drive. Reactive subscriptions clamp Tmin against Tmax
 * and re-run range checks on every threshold change, and those checks gate both send and export. A
 * one-second timer rescans drives until Dispose stops it along with the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using DynamicData;
using GMap.NET.WindowsPresentation;
using ReactiveUI;
using TaskDialogInterop;
using BelteDex.Controls;
using BelteDex.Imaging;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Client.WpfInterface.Views;
using BelteDex.JamLogic.gRPCJamLogicClient;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TaskResults;
using BelteDex.JamLogic.Model.Templates;
using BelteDex.JamLogic.Model.VIP16.Common;
using BelteDex.JamLogic.Model.VIP16.SpeedTrailer;
using static BelteDex.JamLogic.Model.VIP16.SpeedTrailer.SpeedTrailerConfigStructure;
using BelteDex.JamLogic.MultiControl.WPF.Controls;
using BelteDex.JamLogic.MultiEngine;
using BelteDex.Utilities;
using TaskStatus = BelteDex.JamLogic.Model.Constants.TaskStatus;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
   /// <summary>
   /// View model bound to the speed trailer window; ReactiveUI change notifications from the
   /// properties below drive the bindings and the WhenAnyValue subscriptions set up in the
   /// constructor.
   /// </summary>
   public class SpeedTrailerViewModel : ReactiveObject, IViewModel, IDisposable
   {
      #region Constants

      /// <summary>
      /// WinForms timer whose Tick runs on the UI thread; it rescans drives every second from
      /// construction until disposal.
      /// </summary>
      private readonly System.Windows.Forms.Timer _usbRefreshTimer = new System.Windows.Forms.Timer();

      #endregion

      #region Fields

      /// <summary>
      /// Subscription to the client's task feedback stream, created only when the view model gets
      /// args; disposed in Dispose.
      /// </summary>
      private IDisposable _waitForTaskFeedback;
      /// <summary>
      /// Subscription to task results for this device only, created with the one above.
      /// </summary>
      private IDisposable _waitForTaskResult;

      private readonly SpeedTrailerArgs _args;

      /// <summary>
      /// Display info from the last GetDisplayInfoResult; UpdateConfigInfos needs it for bitmap
      /// width and height, so it stays null until a read has returned.
      /// </summary>
      private DisplayInfoObject _displayInfo;
      /// <summary>
      /// Template used to render and import bitmaps; UpdateSpeedTrailerModel and the model
      /// subscription set its size from the detected display.
      /// </summary>
      private VmsTemplate _vmsTemplate;

      /// <summary>
      /// Rendering settings shared by bitmap import, the graphic editor and
      /// PrepareSpeedTrailerConfigParams: amber on black, centred, one font, up to 30 pages.
      /// </summary>
      private readonly MultiParameters _multiParams;

      /// <summary>
      /// Created with an empty Config so PrepareSpeedTrailerConfigParams can write into it before
      /// anything has been received.
      /// </summary>
      private SpeedTrailerTriggers _speedTrailerConfigParameters = new SpeedTrailerTriggers { Config = new SpeedTrailerTriggersObject() };
      private SpeedTrailerStatusParameters _speedTrailerStatusParameters;
      private string _progressTaskText;
      private double _progressTaskValue;
      private Brush _progressTaskTextColor;
      private SpeedTrailerModel _speedTrailerModel;
      private Visibility _speedTrailerModelVisibility;

      private Visibility _stackBitmapsVisibility;
      private Visibility _stackStatusVisibility;

      private ReactiveCommand<Unit, Unit> _changeSpeedTrailerModel;

      private bool _controlsEnabled;
      private bool _bitmapFeatureEnabled;

      private VmsTemplate _template;

      /// <summary>
      /// One message per bitmap slot; each is given a single Graphic in the constructor, which
      /// UpdateConfigInfos reaches with ElementAt(0).
      /// </summary>
      private Message[] _message = new Message[4];

      /// <summary>
      /// Up/down control settings for the speed thresholds; their Value fields are what
      /// ValideUpDownLimit checks and PrepareSpeedTrailerConfigParams packs into bytes.
      /// </summary>
      private ControlProps _minProps;
      private ControlProps _tBlinkProps;
      private ControlProps _tBitmapProps;
      private ControlProps _nBitmapProps;
      private ControlProps _maxSpeedProps;
      private ControlProps _bTrigProps;
      private ControlProps _rbTrigProps;
      private ControlProps _sTrigProps;
      private ControlProps _hTrigProps;

      /// <summary>
      /// Speed unit flag, filled from the radar status and written to the config as 'M' when true,
      /// else 'K'.
      /// </summary>
      private bool _isMph;
      private bool _isBeaconAlternate;

      /// <summary>
      /// Status text fields, each showing NotAvailable until a status result arrives and then
      /// either a comma-joined error list or OK.
      /// </summary>
      private string _gpsPresent;
      private string _regSolarMode;
      private string _regSolarError;
      private string _radarError;
      private string _displayError;

      /// <summary>
      /// Enabled while at least one matching drive is present, as the timer refresh reports.
      /// </summary>
      private bool _exportUsbEnabled;
      private bool _sendEnabled;
      private bool _receiveEnabled;
      private List<string> _usbDongles;

      private string _selectedUsbDongle;

      /// <summary>
      /// Per-control error flags bound to border widths: 1 marks a value outside Tmin..Tmax, 0
      /// marks a valid or disabled one.
      /// </summary>
      private int _borderThicknessTMin;
      private int _borderThicknessTMax;
      private int _borderThicknessTblink;
      private int _borderThicknessTbitmap;
      private int _borderThicknessNbitmap;
      private int _borderThicknessBtrig;
      private int _borderThicknessRbTrig;
      private int _borderThicknessStrig;
      private int _borderThicknessHtrig;

      /// <summary>
      /// Guards Dispose so a second call does nothing.
      /// </summary>
      private bool _disposed;

      #endregion

      #region Properties: IWindowViewModel

      public IWindow Window { get; set; }

      #endregion

      #region Methods

      /// <summary>
      /// Sets which panels and buttons are usable from the model and the device's connectivity; it
      /// runs from the constructor and again whenever SpeedTrailerModel changes.
      /// </summary>
      private void RecalculateVisibility()
      {

         // A cast and not an as-conversion: a device that is not a CommDevice throws here.
         var device = (CommDevice)_args.Device;

         // True when a device exists but has no communication setting, or its connectivity is
         // neither None nor Online; a null device is handled separately below.
         var commTypeIsDisable = (device != null) && ((device.CommunicationSetting == null) ||
                                   ((device.CommunicationSetting.Connectivity != ConnectivityType.None &&
                                     (device.CommunicationSetting.Connectivity != ConnectivityType.Online))));

         // Bitmap controls show only for models with a graphic display; Unknown and the 15x7
         // Sp715V hide them.
         if (SpeedTrailerModel == SpeedTrailerModel.Unknown || SpeedTrailerModel == SpeedTrailerModel.Sp715V)
         {
            this.StackBitmapsVisibility = Visibility.Hidden;
            TbitmapProps.Visible = Visibility.Hidden;
            NbitmapProps.Visible = Visibility.Hidden;
         }
         else
         {
            this.StackBitmapsVisibility = Visibility.Visible;
            TbitmapProps.Visible = Visibility.Visible;
            NbitmapProps.Visible = Visibility.Visible;
         }

         // Without a usable link there is nothing to send to or read from, so status is hidden and
         // both transfer buttons are disabled.
         if ((commTypeIsDisable) || (_args.Device == null))
         {
            this.StackStatusVisibility = Visibility.Hidden;
            this.SpeedTrailerModelVisibility = Visibility.Visible;
            SendEnabled = false;
            ReceiveEnabled = false;
         }
         else
         {
            this.StackStatusVisibility = Visibility.Visible;
            SendEnabled = true;
            ReceiveEnabled = true;
            
         }
      }

      /// <summary>
      /// Normalises a trigger speed after range checking: 0 stays 0, 1 becomes 10, 2 to 9 become 0,
      /// and 10 or more is kept. The controls' minimum is 0, so this moves small entries to the
      /// nearest usable value.
      /// </summary>
      private int PostActionTriggersValue(int value)
      {
         if (value == 1)
         {
            // Stepping up from 0 shows 1 first, so 1 jumps straight to the lowest real speed, 10.
            value = 10;
         }
         else if (value < 10)
         {
            // Any other value under 10 is treated as off.
            value = 0;
         }
         return value;
      }

      /// <summary>
      /// Returns false if any trigger control is flagged out of range. TMin and TMax are always
      /// reset to 0 by ValideUpDownLimit, and the bitmap count is not range checked, so those three
      /// are left out.
      /// </summary>
      private bool ConfigIsValid()
      {
         if (BorderThicknessTblink != 0)
         {
            return false;
         }
         if (BorderThicknessTbitmap != 0)
         {
            return false;
         }
         if (BorderThicknessBtrig != 0)
         {
            return false;
         }
         if (BorderThicknessRbTrig != 0)
         {
            return false;
         }
         if (BorderThicknessStrig != 0)
         {
            return false;
         }
         if (BorderThicknessHtrig != 0)
         {
            return false;
         }
         return true;
      }

      /// <summary>
      /// Flags triggers outside Tmin..Tmax and then normalises them. Example with Tmin 20 and Tmax
      /// 60: Tblink 70 gets border 1, Tblink 0 gets border 0 because 0 means off, and Tblink 1 is
      /// flagged as below 20 and then rewritten to 10.
      /// </summary>
      private void ValideUpDownLimit()
      {
         // The bounds themselves are never flagged; the constructor subscriptions clamp them
         // against each other.
         BorderThicknessTMin = 0;
         BorderThicknessTMax = 0;

         // A value of 0 is exempt from the range test because it disables that trigger.
         BorderThicknessTblink = TblinkProps.Value == 0 ? 0 : (TblinkProps.Value > TmaxProps.Value || TblinkProps.Value < TminProps.Value ? 1 : 0);
         BorderThicknessTbitmap = TbitmapProps.Value == 0 ? 0 : (TbitmapProps.Value > TmaxProps.Value || TbitmapProps.Value < TminProps.Value ? 1 : 0);
         BorderThicknessBtrig = BtrigProps.Value == 0 ? 0 : (BtrigProps.Value > TmaxProps.Value || BtrigProps.Value < TminProps.Value ? 1 : 0);
         BorderThicknessRbTrig = RbTrigProps.Value == 0 ? 0 : (RbTrigProps.Value > TmaxProps.Value || RbTrigProps.Value < TminProps.Value ? 1 : 0);
         BorderThicknessStrig = StrigProps.Value == 0 ? 0 : (StrigProps.Value > TmaxProps.Value || StrigProps.Value < TminProps.Value ? 1 : 0);
         BorderThicknessHtrig = HtrigProps.Value == 0 ? 0 : (HtrigProps.Value > TmaxProps.Value || HtrigProps.Value < TminProps.Value ? 1 : 0);

         // Normalising runs after the flags are computed; changing a Value fires the subscriptions
         // again, so the flags are recomputed for the new value, e.g. 5 is flagged against Tmin
         // 10, becomes 0 and is then cleared.
         TblinkProps.Value = PostActionTriggersValue(TblinkProps.Value);
         TbitmapProps.Value = PostActionTriggersValue(TbitmapProps.Value);
         BtrigProps.Value = PostActionTriggersValue(BtrigProps.Value);
         RbTrigProps.Value = PostActionTriggersValue(RbTrigProps.Value);
         StrigProps.Value = PostActionTriggersValue(StrigProps.Value);
         HtrigProps.Value = PostActionTriggersValue(HtrigProps.Value);

      }

      /// <summary>
      /// Timer tick handler; export stays disabled while no FAT removable drive is mounted.
      /// </summary>
      private void TimerEventRefreshUsb(Object myObject, EventArgs myEventArgs)
      {
         ExportUsbEnabled = (RefreshUsbDongles() > 0);
      }

      #endregion

      #region Constructors

      /// <summary>
      /// Sets up defaults, the reactive rules, the commands and the timer. Task subscriptions are
      /// made only when args is not null, but PrepareControls, RecalculateVisibility and the first
      /// drive scan always run.
      /// </summary>
      public SpeedTrailerViewModel(SpeedTrailerArgs args)
      {
         _args = args;
         Device = _args.Device;

         // Speed bounds start at 10..99 and triggers at 0..99; UpdateSpeedTrailerModel later
         // raises the maxima to 199 for some models.
         TminProps = new ControlProps { Minimum = 10, Maximum = 99, Value = 10 };
         TmaxProps = new ControlProps { Minimum = 10, Maximum = 99, Value = 99 };
         TblinkProps = new ControlProps { Minimum = 0, Maximum = 99, Value = 0 };
         TbitmapProps = new ControlProps { Minimum = 0, Maximum = 99, Value = 0 };
         // Bitmap count ranges 0 to 4, matching the four message slots.
         NbitmapProps = new ControlProps { Minimum = 0, Maximum = 4, Value = 0 };
         BtrigProps = new ControlProps { Minimum = 0, Maximum = 99, Value = 0 };
         RbTrigProps = new ControlProps { Minimum = 0, Maximum = 99, Value = 0 };
         StrigProps = new ControlProps { Minimum = 0, Maximum = 99, Value = 0 };
         HtrigProps = new ControlProps { Minimum = 0, Maximum = 99, Value = 0 };

         // The timer starts before the first explicit RefreshUsbDongles call at the end of the
         // constructor; that call fills the list at once, while the tick also updates
         // ExportUsbEnabled.
         this._usbRefreshTimer.Tick += new EventHandler(TimerEventRefreshUsb);
         this._usbRefreshTimer.Interval = 1000; // in miliseconds
         this._usbRefreshTimer.Start();

         // These parameters go into every Sequence and editor built here, so a change alters how
         // the bitmaps are rendered.
         _multiParams = new MultiParameters
         {
            BackgroundColor = 0,
            ForegroundColor = MultiParameters.DefaultAmberColor,
            FlashOff = 5,
            FlashOn = 5,
            JustificationLine = JustificationLine.Center,
            JustificationPage = JustificationPage.Center,
            PageOffTime = 0,
            PageOnTime = 20,
            Font = 1,
            MaxPages = 30,
            MaxMultistringLength = 1024
         };

         // Keeps Tmin at or below Tmax: with Tmax 50, setting Tmin to 70 puts it back to 50.
         RxHelpers.SubscribeEx(this.WhenAnyValue(t => t.TminProps.Value), t =>
         {
            if (this.TminProps.Value > TmaxProps.Value)
               this.TminProps.Value = TmaxProps.Value;
         });

         // Mirror rule: a Tmax set below Tmin is raised to Tmin.
         RxHelpers.SubscribeEx(this.WhenAnyValue(t => t.TmaxProps.Value), t =>
         {
            if (this.TmaxProps.Value < TminProps.Value)
               this.TmaxProps.Value = TminProps.Value;
         });

         // Together with the next subscription, a change to either bound or to any trigger re-runs
         // range checking, so the flags always match the current values.
         RxHelpers.SubscribeEx(this.WhenAnyValue(t => t.TminProps.Value, t => t.TmaxProps.Value, t => t.TblinkProps.Value, t => t.TbitmapProps.Value, t => t.BtrigProps.Value, t => t.RbTrigProps.Value, t => t.StrigProps.Value), t =>
         {
            ValideUpDownLimit();
         });
         RxHelpers.SubscribeEx(this.WhenAnyValue(t => t.HtrigProps.Value), t =>
         {
            ValideUpDownLimit();
         });

         // On a model change this resizes the template, updates visibility and makes the bitmaps
         // re-render at the new size.
         RxHelpers.SubscribeEx(this.WhenAnyValue(t => t.SpeedTrailerModel), t =>
         {
            // Both graphic models use 16-pixel cards and a height of 32; only the width differs,
            // 48 or 64. Other models keep the template as is.
            if (SpeedTrailerModel == SpeedTrailerModel.Sp3248V)
            {
               _vmsTemplate = Template;
               _vmsTemplate.CardHeight = Template.CardWidth = 16;
               _vmsTemplate.Width = 48;
               _vmsTemplate.Height = 32;
               Template = _vmsTemplate;
            }
            else if (SpeedTrailerModel == SpeedTrailerModel.Sp3264V)
            {
               _vmsTemplate = Template;
               _vmsTemplate.CardHeight = Template.CardWidth = 16;
               _vmsTemplate.Width = 64;
               _vmsTemplate.Height = 32;
               Template = _vmsTemplate;
            }
            RecalculateVisibility();
            // Refresh for Bitmap Size
            for (int i = 0; i < 4; i++)
            {
               // Slots can hold null only if the Message array was replaced through its setter;
               // the constructor fills all four.
               if (Message[i] != null)
               {
                  // Clearing and restoring the same script gives two real changes, so a setter
                  // that ignores equal values still notifies and the bitmap is redrawn at the new
                  // template size.
                  var script = Message[i].Script;
                  Message[i].Script = null;
                  Message[i].Script = script;
               }
            }
         });
   
         // The template is set after the model subscription is in place; _vmsTemplate is taken
         // from it so both start from the same default.
         Template = VmsTemplate.DefaultVmsTemplate;
         _vmsTemplate = Template;

         // Each slot gets one empty Graphic so UpdateConfigInfos and
         // PrepareSpeedTrailerConfigParams can read Graphics without null checks.
         _message[0] = new Message
         {
            Graphics = new Collection<Graphic>
            {
               new Graphic()
            }
         };
         _message[1] = new Message
         {
            Graphics = new Collection<Graphic>
            {
               new Graphic()
            }
         };
         _message[2] = new Message
         {
            Graphics = new Collection<Graphic>
            {
               new Graphic()
            }
         };
         _message[3] = new Message
         {
            Graphics = new Collection<Graphic>
            {
               new Graphic()
            }
         };

         // Send and Receive return the launch task, so each command stays busy until its launch
         // call completes; the device's answer arrives later through the subscriptions.
         ExportUsb = ReactiveCommand.Create(OnExportUsb);
         Send = ReactiveCommand.CreateFromTask(OnSend);
         Receive = ReactiveCommand.CreateFromTask(OnReceive);
         ImportBitmap0 = ReactiveCommand.Create(() => OnImportBitmap(0));
         ImportBitmap1 = ReactiveCommand.Create(() => OnImportBitmap(1));
         ImportBitmap2 = ReactiveCommand.Create(() => OnImportBitmap(2));
         ImportBitmap3 = ReactiveCommand.Create(() => OnImportBitmap(3));
         CreateBitmaps = ReactiveCommand.Create(() => OnCreateBitmaps());

         // Placeholders until UpdateStatusInfos replaces them after a status read.
         GpsPresent = LocalizationResource.NotAvailable;
         RegSolarError = LocalizationResource.NotAvailable;
         RegSolarMode = LocalizationResource.NotAvailable;
         RadarError = LocalizationResource.NotAvailable;
         DisplayError = LocalizationResource.NotAvailable;

         // Without args there is no device id to filter or launch with, so no task streams are
         // subscribed.
         if (args != null)
         {
            PrepareSignals();
         }
         PrepareControls();
         RecalculateVisibility();
         RefreshUsbDongles();
      }

      #endregion

      #region Event handlers

      /// <summary>
      /// Results are filtered to this device's id; feedback is taken from the client's shared
      /// feedback stream without a device filter. Both are marshalled to JlContext.Scheduler so
      /// handlers can update bound properties.
      /// </summary>
      private void PrepareSignals()
      {
         // events: result and feedback:
         _waitForTaskResult = RxHelpers.SubscribeEx(JlContext.Client.TaskResult.Where(t => t.DeviceId == _args.Device.Id).ObserveOn(JlContext.Scheduler),
            OnTaskResult);

         _waitForTaskFeedback = RxHelpers.SubscribeEx(JlContext.Client.TaskFeedback.ObserveOn(JlContext.Scheduler),
            OnTaskUpdate);
      }

      /// <summary>
      /// The display info gives the model and bitmap size and is followed by a status read; the
      /// status brings the error flags and the thresholds and bitmap the trailer holds.
      /// </summary>
      private void OnTaskResult(TaskResult taskResult)
      {
         // A read runs in two steps: display info first, which fixes the model and template size,
         // then the status task launched here.
         if (taskResult is GetDisplayInfoResult displayInfoResult && displayInfoResult.DisplayInfo != null)
         {
            _displayInfo = displayInfoResult.DisplayInfo;
            UpdateSpeedTrailerModel(_displayInfo);
            // The status task is launched fire-and-forget through a subscription; its result comes
            // back through this same handler.
            RxHelpers.SubscribeEx(Observable.FromAsync(() => JlContext.Client.LaunchTask(new GetSpeedTrailerStatusTaskParam { DeviceId = _args.Device.Id })));
         }
         else if (taskResult is GetSpeedTrailerStatusResult statusResult && statusResult.SpeedTrailerStatusParam != null)
         {
            // Stored even when Status or Triggers are null; each part is applied only when
            // present.
            SpeedTrailerStatusParameters = statusResult.SpeedTrailerStatusParam;
            if (SpeedTrailerStatusParameters.Status != null)
            {
               UpdateStatusInfos(SpeedTrailerStatusParameters);
            }

            // Trigger values and bitmaps are applied only after display info has arrived, because
            // bitmap decoding needs its width and height.
            if (SpeedTrailerStatusParameters.Triggers?.Config != null && _displayInfo != null)
            {
               UpdateConfigInfos(SpeedTrailerStatusParameters.Triggers);
            }
         }
      }

      /// <summary>
      /// Shows progress and re-enables the transfer buttons once a task has ended in any way.
      /// </summary>
      private void OnTaskUpdate(TaskFeedback taskFeedback)
      {
         // Only the first progress entry is shown; its text is kept when Status is null, but its
         // percentage is always copied.
         if (taskFeedback.Details != null && taskFeedback.Details.Progress.Any())
         {
            if (taskFeedback.Details.Progress.ToList()[0].Status != null)
            {
               ProgressTaskText = taskFeedback.Details.Progress.ToList()[0].Status;
            }

            ProgressTaskValue = taskFeedback.Details.Progress.ToList()[0].PercentComplete;
         }

         // Done forces the bar to 100 with the Done text whatever the last progress report said.
         if (taskFeedback.Status == TaskStatus.Done)
         {
            ProgressTaskText = LocalizationResource.Done;
            ProgressTaskValue = 100;

            ReceiveEnabled = true;
            SendEnabled = true;
         }
         else if (taskFeedback.Status == TaskStatus.Error || taskFeedback.Status == TaskStatus.Canceled)
         {
            // Error or Canceled turns the progress text red and drops this feedback from the
            // client's collection.
            ProgressTaskTextColor = Brushes.Red;
            JlContext.Client.TaskFeedbacks.Remove(taskFeedback);
            ReceiveEnabled = true;
            SendEnabled = true;
         }
      }

      /// <summary>
      /// Sends the current settings to the device; an invalid configuration shows an error and
      /// completes without disabling anything.
      /// </summary>
      private Task OnSend()
      {
         if (!ConfigIsValid())
         {
            JlContext.MessageBox.Show(LocalizationResource.ConfigurationNotValid, LocalizationResource.Fail,
               TaskDialogCommonButtons.Close, TaskDialogIcon.Error);
            return Task.CompletedTask;
         }

         // Buttons stay disabled until OnTaskUpdate sees Done, Error or Canceled.
         ProgressTaskText = LocalizationResource.PleaseWait;
         ReceiveEnabled = false;
         SendEnabled = false;
         // Fills _speedTrailerConfigParameters, which SpeedTrailerConfigParameters returns, so it
         // must run before the task parameter is built.
         PrepareSpeedTrailerConfigParams();
         return JlContext.Client.LaunchTask(new SetSpeedTrailerTriggersTaskParam
         {
            DeviceId = _args.Device.Id,
            SpeedTrailerTriggerConfig = SpeedTrailerConfigParameters
         });
      }

      /// <summary>
      /// Starts the two-step read; the UI is filled later by OnTaskResult, and buttons come back
      /// through OnTaskUpdate.
      /// </summary>
      private Task OnReceive()
      {
         ProgressTaskText = LocalizationResource.PleaseWait;
         ReceiveEnabled = false;
         SendEnabled = false;
         return JlContext.Client.LaunchTask(new GetDisplayInfoTaskParam
         {
            DeviceId = _args.Device.Id
         });
      }
      /// <summary>
      /// Opens the graphic editor modeless for a temporary device that shares this view model's
      /// template and rendering parameters, rooted at the application's selected folder.
      /// </summary>
      private void OnCreateBitmaps()
      {
          var args = new GraphicEditorArgs(new VmsDevice
         {
             Template = _vmsTemplate,
             MultiParameters = _multiParams
          });
             
         args.Folder = JlContext.Application.SelectedFolder;
         
         var window = JlContext.Presenters.PresentGraphicEditorWindow(args);

         window.ShowModeless();
             
         
      }

      /// <summary>
      /// Writes the configuration file, and for graphic models the bitmap folder, to the selected
      /// drive. It does nothing when no drive is selected and stops with an error box when the
      /// configuration is invalid.
      /// </summary>
      private void OnExportUsb()
      {
         if (SelectedUsbDongle == null)
         {
            return;
         }

         if (!ConfigIsValid())
         {
            JlContext.MessageBox.Show(LocalizationResource.ConfigurationNotValid, LocalizationResource.Fail,
               TaskDialogCommonButtons.Close, TaskDialogIcon.Error);
            return;
         }

         try
         {
            // RootDirectory.FullName ends with a separator (for example E:\), so plain
            // concatenation places the file in the drive root.
            string path = SelectedUsbDongle + "STTG.CFG";

            // An existing file is kept and nothing is written unless the user agrees to replace
            // it; a refusal returns without any message.
            if (!CanReplaceOldConfig(path))
            {
               return;
            }

            // Packs the control values into _speedTrailerConfigParameters.Config; the list below
            // reads them back from there.
            PrepareSpeedTrailerConfigParams();

            // The order of this list is the order of the records in the file.
            var structure = new List<ISpStruct>();
            structure.Add(new DisplayMin { Value = _speedTrailerConfigParameters.Config.DTmin });
            structure.Add(new DisplayMax { Value = _speedTrailerConfigParameters.Config.DTmax });
            structure.Add(new DisplayBlink { Value = _speedTrailerConfigParameters.Config.DTblink });
            structure.Add(new DisplayBitmapNumber { Value = _speedTrailerConfigParameters.Config.DNimg });
            structure.Add(new DisplayBitmapTrigger { Value = _speedTrailerConfigParameters.Config.DTimg });
            structure.Add(new BeaconsTrigger { Value = _speedTrailerConfigParameters.Config.BTrig });
            structure.Add(new RedBlueTrigger { Value = _speedTrailerConfigParameters.Config.RbTrig });
             structure.Add(new StrobeTrigger { Value = _speedTrailerConfigParameters.Config.STrig });
            structure.Add(new HornTrigger { Value = _speedTrailerConfigParameters.Config.HTrig });
            // Only the lowest bit of the AccActif flags is written as the beacon mode byte.
            structure.Add(new BeaconsMode { Value = (byte)((int)_speedTrailerConfigParameters.Config.AccActif & 1) });
             structure.Add(new SpeedTrailerConfigStructure.SpeedUnit { Value = _speedTrailerConfigParameters.Config.SpeedUnit });

            // FileMode.Create creates or truncates the file; any IO error here falls to the catch
            // and shows the failure box.
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
               using (var writer = new BinaryWriter(stream))
               {
                  // BinaryWriter writes each of these ASCII chars as one byte with its default
                  // UTF-8 encoding, giving the 4-byte tag STTG.
                  writer.Write('S');
                  writer.Write('T');
                  writer.Write('T');
                  writer.Write('G');
                  // A 16-bit value, 256, written little-endian as two bytes after the tag.
                  writer.Write((short)256);

                  // Each record serializes itself at offset 0 into the same writer, so the records
                  // follow one another in the stream.
                  foreach (var item in structure)
                  {
                     item.Serialize(writer, 0);
                  }
               }
            }
             
            // Structure done, Create directory for bitmap
            if ((SpeedTrailerModel == SpeedTrailerModel.Sp3248V) || (SpeedTrailerModel == SpeedTrailerModel.Sp3264V))
            {
               // The folder sits in the drive root next to STTG.CFG; it is created only when
               // missing.
               if (!Directory.Exists(string.Format("{0}VMUSBIMG", SelectedUsbDongle)))
               {
                  Directory.CreateDirectory(string.Format("{0}VMUSBIMG", SelectedUsbDongle));
               }

               // Files are named IMAGE1.BMP to IMAGE4.BMP for slots 0 to 3, and FileMode.Create
               // replaces any existing ones.
               for (int i = 0; i < 4; i++)
               {
                  using (var stream = new FileStream(SelectedUsbDongle + "VMUSBIMG\\IMAGE" + (i + 1).ToString() + ".BMP", FileMode.Create, FileAccess.Write, FileShare.Read))
                  {
                     using (var writer = new BinaryWriter(stream))
                     {
                     }
                  }
               }
            }


         }
         catch (Exception)
         {
            // Any exception ends the export with a failure box, and the success message below is
            // skipped.
            JlContext.MessageBox.Show(LocalizationResource.Fail,
               LocalizationResource.ExportToUsbMemoryStick, TaskDialogCommonButtons.Close, TaskDialogIcon.Error);
            return;
         }

         JlContext.MessageBox.Show(LocalizationResource.Success, LocalizationResource.ExportToUsbMemoryStick,
            TaskDialogCommonButtons.Close, TaskDialogIcon.None);
      }

      /// <summary>
      /// Lets the user pick a stored graphic and copies its graphics and script into slot idx (0 to
      /// 3).
      /// </summary>
      private void OnImportBitmap(int idx)
      {
         // The explorer opens in Open mode for graphics with this view model's template and
         // parameters, so the list fits the current display size.
         var args = new ExplorerArgs(ExplorerWindowMode.Open, ContainerType.Graphic, _vmsTemplate, _multiParams,
                                                   new List<Module>());
         var window = JlContext.Presenters.PresentExplorerWindow(args);
         var result = window.ShowModal();

         // A null or false dialog result means cancel and leaves the slot unchanged.
         if ((result is null) || ((bool)result == false))
            return;

         // Any other kind of selected file is ignored.
         if (args.SelectedFile is Graphic)
         {
            Message[idx].Graphics = (args.SelectedFile as Graphic).MessageFromGraphic().Graphics;
            Message[idx].Script = (args.SelectedFile as Graphic).MessageFromGraphic().Script; 
         }
      }

      /// <summary>
      /// Rebuilds the list of removable, ready, FAT or FAT32 drives as root paths, keeps the
      /// selection valid and returns the count.
      /// </summary>
      private int RefreshUsbDongles()
      {
         var selected = SelectedUsbDongle;
         UsbDongles = DriveInfo.GetDrives().Where(t => (t.DriveType == DriveType.Removable) && (t.IsReady) && ((t.DriveFormat == "FAT") || (t.DriveFormat == "FAT32"))).Select(t => t.RootDirectory.FullName).ToList();
         // The selected drive is kept while it is still listed, else the first drive is taken.
         // With no matching drive, the selection becomes null and export does nothing.
         SelectedUsbDongle = UsbDongles.Contains(selected) ? selected : UsbDongles.FirstOrDefault();

         return UsbDongles.Count();
      }

      #endregion

      #region Routines

      /// <summary>
      /// Returns true when the file is absent, or when the user answers Yes, in which case the old
      /// file is deleted first; any other answer returns false.
      /// </summary>
      private bool CanReplaceOldConfig(string filePath)
      {
         if (!File.Exists(filePath))
         {
            return true;
         }

         if (JlContext.MessageBox.AskQuestion(LocalizationResource.ConfigurationFileAlreadyExist,
                LocalizationResource.Warning) != QuestionWindowResult.Yes)
         {
            return false;
         }

         // Deleting before writing means a failed export leaves no old file behind.
         File.Delete(filePath);
         return true;
      }

      /// <summary>
      /// Renders the four bitmap slots and copies the control values into the config object as
      /// bytes.
      /// </summary>
      private void PrepareSpeedTrailerConfigParams()
      {
         for (int i = 0; i < 4; i++)
         {
            // A new Sequence per slot, built from the shared parameters and template, loads that
            // slot's script and graphics.
            var multi = new Sequence(_multiParams, _vmsTemplate);
            multi.LoadScript(_message[i].Script,_message[i].Graphics.ToList(), true);
                         
            
            int w, h;
            // The first frame (time 0) is rendered into a pixel array at template size; w and h
            // receive its dimensions.
            uint[] data = VmsControl.CreateBitmapFrameFromMulti(multi.DrawForTime(0),
               _vmsTemplate,
               _multiParams,
               false, 1, out w, out h);

            var bitmapVerify = GraphicUtility.UintString2BitString(_vmsTemplate.Width, _vmsTemplate.Height, data, 1, 0);         
         }

         // Starts from None so a beacon mode left from a previous send or read is cleared before
         // the flag is set again.
         _speedTrailerConfigParameters.Config.AccActif = AccActif.None;
         _speedTrailerConfigParameters.Config.AccActif |= IsBeaconAlternate ? AccActif.BeaconsMode : AccActif.None;
         _speedTrailerConfigParameters.Config.DTmin = (byte)TminProps.Value;
         _speedTrailerConfigParameters.Config.DTmax = (byte)TmaxProps.Value;
         _speedTrailerConfigParameters.Config.DTblink = (byte)TblinkProps.Value;
         _speedTrailerConfigParameters.Config.DTimg = (byte)TbitmapProps.Value;
         _speedTrailerConfigParameters.Config.DNimg = (byte)NbitmapProps.Value;
         _speedTrailerConfigParameters.Config.BTrig = (byte)BtrigProps.Value;
         _speedTrailerConfigParameters.Config.RbTrig = (byte)RbTrigProps.Value;
         _speedTrailerConfigParameters.Config.STrig = (byte)StrigProps.Value;
         _speedTrailerConfigParameters.Config.HTrig = (byte)HtrigProps.Value;
         // Stored as an ASCII byte: 'M' for miles per hour, 'K' otherwise.
         _speedTrailerConfigParameters.Config.SpeedUnit = (byte)(IsMph ? 'M' : 'K');
      }

      /// <summary>
      /// Initial UI state: controls and both transfer buttons enabled, progress text green and the
      /// model selector visible.
      /// </summary>
      private void PrepareControls()
      {
         ControlsEnabled = true;

         ReceiveEnabled = true;
         SendEnabled = true;
         ProgressTaskTextColor = Brushes.Green;
         SpeedTrailerModelVisibility = Visibility.Visible;
      }

      /// <summary>
      /// Loads device trigger values and bitmaps into the controls; OnTaskResult calls it only when
      /// _displayInfo is set.
      /// </summary>
      private void UpdateConfigInfos(SpeedTrailerTriggers param)
      {
         // Each assignment can fire the clamp and validation subscriptions, so values are
         // normalised as they arrive, e.g. a received trigger of 1 becomes 10.
         TminProps.Value = param.Config.DTmin;
         TmaxProps.Value = param.Config.DTmax;
         TblinkProps.Value = param.Config.DTblink;
         TbitmapProps.Value = param.Config.DTimg;
         NbitmapProps.Value = param.Config.DNimg;
         BtrigProps.Value = param.Config.BTrig;
         RbTrigProps.Value = param.Config.RbTrig;
         StrigProps.Value = param.Config.STrig;
         HtrigProps.Value = param.Config.HTrig;

         // Beacon alternate is on when the BeaconsMode flag is present in AccActif.
         IsBeaconAlternate = (param.Config.AccActif & AccActif.BeaconsMode) != 0;

         // All four slots get the same received bitmap, shown as graphic 1 at the display size.
         for (int i = 0; i < 4; i++)
         {
            Message[i].Graphics.ElementAt(0).Number = 1;
             // The monochrome bitmap array is turned into an image stream at the display's width
             // and height; the array must hold at least that many pixels.
             Message[i].Graphics.ElementAt(0).Image = GraphicUtility.GetBitmapStreamFromMonochromeArray((int)_displayInfo.Width, (int)_displayInfo.Height, param.Bitmap.ToArray());
            Message[i].Graphics.ElementAt(0).Width = (int)_displayInfo.Width;
            Message[i].Graphics.ElementAt(0).Height = (int)_displayInfo.Height;
            
            // The script shows graphic number 1, the graphic that was numbered 1 above.
            Message[i].Script = "[g1]";
         }
      }

      /// <summary>
      /// Builds the status texts: each section lists its active flags comma-separated and falls
      /// back to OK when none apply.
      /// </summary>
      private void UpdateStatusInfos(SpeedTrailerStatusParameters status)
      {
         // GPS shows No when the status reports it missing, Yes otherwise.
         GpsPresent = status.Status.GpsMissing ? LocalizationResource.No : LocalizationResource.Yes;

         // Each bit test below adds its label, so several can appear at once: mode 2 passes the
         // tests against 2 and 3 and shows Absorption, Float.
         RegSolarMode = "";
         if ((status.Status.OperationMode & 0) != 0)
         {
            if (RegSolarMode.Length != 0)
            {
               RegSolarMode += ", ";
            }
            RegSolarMode += "Standby";
         }

         if ((status.Status.OperationMode & 1) != 0)
         {
            if (RegSolarMode.Length != 0)
            {
               RegSolarMode += ", ";
            }
            RegSolarMode += "Bulk";
         }

         if ((status.Status.OperationMode & 2) != 0)
         {
            if (RegSolarMode.Length != 0)
            {
               RegSolarMode += ", ";
            }
            RegSolarMode += "Absorption";
         }

         if ((status.Status.OperationMode & 3) != 0)
         {
            if (RegSolarMode.Length != 0)
            {
               RegSolarMode += ", ";
            }
            RegSolarMode += "Float";
         }

         // No label matched, for example mode 0.
         if (RegSolarMode.Length == 0)
         {
            RegSolarMode = LocalizationResource.OK;
         }

         // With temperature and battery errors set this gives Temperature, Batteries in the local
         // language.
         RegSolarError = "";
         if (status.Status.RegTemperatureError)
         {
            if (RegSolarError.Length != 0)
            {
               RegSolarError += ", ";
            }
            RegSolarError += LocalizationResource.Temperature;
         }

         if (status.Status.RegBatteryError)
         {
            if (RegSolarError.Length != 0)
            {
               RegSolarError += ", ";
            }
            RegSolarError += LocalizationResource.Batteries;
         }

         if (status.Status.RegCommError)
         {
            if (RegSolarError.Length != 0)
            {
               RegSolarError += ", ";
            }
            RegSolarError += LocalizationResource.CommunicationLoss;
         }

         if (RegSolarError.Length == 0)
         {
            RegSolarError = LocalizationResource.OK;
         }

         RadarError = "";
         // Any radar unit other than KmH counts as miles per hour.
         IsMph = status.Status.RadarSpeedUnit == SpeedUnits.KmH ? false : true;
         if (!status.Status.RadarKeepClock)
         {
            if (RadarError.Length != 0)
            {
               RadarError += ", ";
            }
            RadarError += LocalizationResource.NoClock;
         }

         if (status.Status.RadarNoSpeedSpeedPort)
         {
            if (RadarError.Length != 0)
            {
               RadarError += ", ";
            }
            RadarError += LocalizationResource.NoSpeed;
         }

         if (status.Status.RadarNoSpeedLogPort)
         {
            if (RadarError.Length != 0)
            {
               RadarError += ", ";
            }
            RadarError += LocalizationResource.LogPort;
         }

         if (RadarError.Length == 0)
         {
            RadarError = LocalizationResource.OK;
         }

         DisplayError = "";
         if (status.Status.DisplayPhotocellError)
         {
            if (DisplayError.Length != 0)
            {
               DisplayError += ", ";
            }
            DisplayError += LocalizationResource.Photocell;
         }

         if (status.Status.DisplayDfiError)
         {
            if (DisplayError.Length != 0)
            {
               DisplayError += ", ";
            }
            DisplayError += "DFI";
         }

         if (status.Status.DisplayCommError)
         {
            if (DisplayError.Length != 0)
            {
               DisplayError += ", ";
            }
            DisplayError += LocalizationResource.CommunicationLoss;
         }

         if (status.Status.EepromError)
         {
            if (DisplayError.Length != 0)
            {
               DisplayError += ", ";
            }
            DisplayError += "EEPROM";
         }

         if (DisplayError.Length == 0)
         {
            DisplayError = LocalizationResource.OK;
         }
      }

      /// <summary>
      /// Maps the display size to a model: 48x32 to Sp3248V, 64x32 to Sp3264V, 15x7 to Sp715V, any
      /// other size to Unknown. It sets the control maxima and sizes the template.
      /// </summary>
      private void UpdateSpeedTrailerModel(DisplayInfoObject displayInfo)
      {
         var noNeedChange = false;

         // Setting SpeedTrailerModel runs the model subscription, which updates visibility and the
         // template card layout.
         if (displayInfo.Width == 48 && displayInfo.Height == 32)
         {
            SpeedTrailerModel = SpeedTrailerModel.Sp3248V;
            noNeedChange = true;
         }
         else if (displayInfo.Width == 64 && displayInfo.Height == 32)
         {
            SpeedTrailerModel = SpeedTrailerModel.Sp3264V;
         }
         else if (displayInfo.Width == 15 && displayInfo.Height == 7)
         {
            SpeedTrailerModel = SpeedTrailerModel.Sp715V;
         }
         else
         {
            SpeedTrailerModel = SpeedTrailerModel.Unknown;
            noNeedChange = true;
         }

         // Sp3248V and Unknown keep maxima of 99; Sp3264V and Sp715V allow 199.
         if (noNeedChange)
         {
            TminProps.Maximum = 99;
            TmaxProps.Maximum = 99;
            TblinkProps.Maximum = 99;
            TbitmapProps.Maximum = 99;
            BtrigProps.Maximum = 99;
            RbTrigProps.Maximum = 99;
            StrigProps.Maximum = 99;
            HtrigProps.Maximum = 99;
         }
         else
         {
            TminProps.Maximum = 199;
            TmaxProps.Maximum = 199;
            TblinkProps.Maximum = 199;
            TbitmapProps.Maximum = 199;
            BtrigProps.Maximum = 199;
            RbTrigProps.Maximum = 199;
            StrigProps.Maximum = 199;
            HtrigProps.Maximum = 199;
         }

         // The template takes the reported size directly, so even an Unknown display renders at
         // its true dimensions.
         _vmsTemplate.Height = (int)displayInfo.Height;
         _vmsTemplate.Width = (int)displayInfo.Width;
      }

      #endregion

      #region Properties

      /// <summary>
      /// Taken from args in the constructor; this plain property raises no change notification.
      /// </summary>
      public Device Device { get; set; }

      /// <summary>
      /// Returns the same object that PrepareSpeedTrailerConfigParams fills, so OnSend sends the
      /// values prepared just before.
      /// </summary>
      public SpeedTrailerTriggers SpeedTrailerConfigParameters
      {
         get => _speedTrailerConfigParameters;
         set => this.RaiseAndSetIfChanged(ref _speedTrailerConfigParameters, value);
      }

      public SpeedTrailerStatusParameters SpeedTrailerStatusParameters
      {
         get => _speedTrailerStatusParameters;
         set => this.RaiseAndSetIfChanged(ref _speedTrailerStatusParameters, value);
      }

      public string ProgressTaskText
      {
         get => _progressTaskText;
         set => this.RaiseAndSetIfChanged(ref _progressTaskText, value);
      }

      public double ProgressTaskValue
      {
         get => _progressTaskValue;
         set => this.RaiseAndSetIfChanged(ref _progressTaskValue, value);
      }

      public Brush ProgressTaskTextColor
      {
         get => _progressTaskTextColor;
         set => this.RaiseAndSetIfChanged(ref _progressTaskTextColor, value);
      }

      /// <summary>
      /// Changing this value runs the resize and visibility subscription from the constructor.
      /// </summary>
      public SpeedTrailerModel SpeedTrailerModel
      {
         get => _speedTrailerModel;
         set => this.RaiseAndSetIfChanged(ref _speedTrailerModel, value);
      }

      public Visibility SpeedTrailerModelVisibility
      {
         get => _speedTrailerModelVisibility;
         set => this.RaiseAndSetIfChanged(ref _speedTrailerModelVisibility, value);
      }

      public Visibility StackBitmapsVisibility
      {
         get => _stackBitmapsVisibility;
         set => this.RaiseAndSetIfChanged(ref _stackBitmapsVisibility, value);
      }

      public Visibility StackStatusVisibility
      {
         get => _stackStatusVisibility;
         set => this.RaiseAndSetIfChanged(ref _stackStatusVisibility, value);

      }

      public ReactiveCommand<Unit, Unit> ChangeSpeedTrailerModel
      {
         get => _changeSpeedTrailerModel;
         set => this.RaiseAndSetIfChanged(ref _changeSpeedTrailerModel, value);
      }

      public bool ControlsEnabled
      {
         get => _controlsEnabled;
         set => this.RaiseAndSetIfChanged(ref _controlsEnabled, value);
      }

      public bool BitmapFeatureEnabled
      {
         get => _bitmapFeatureEnabled;
         set => this.RaiseAndSetIfChanged(ref _bitmapFeatureEnabled, value);
      }

      /// <summary>
      /// Bound for previews; in the model subscription it is assigned through _vmsTemplate, the
      /// same template object used for rendering.
      /// </summary>
      public VmsTemplate Template
      {
         get => _template;
         set => this.RaiseAndSetIfChanged(ref _template, value);
      }

      /// <summary>
      /// The array itself is exposed, so bindings and commands change the slots in place without
      /// replacing the array.
      /// </summary>
      public Message[] Message
      {
         get => _message;
         set => this.RaiseAndSetIfChanged(ref _message, value);
      }

      /// <summary>
      /// Lower speed bound; triggers other than 0 must be at or above it.
      /// </summary>
      public ControlProps TminProps
      {
         get => _minProps;
         set => this.RaiseAndSetIfChanged(ref _minProps, value);
      }

      public ControlProps TblinkProps
      {
         get => _tBlinkProps;
         set => this.RaiseAndSetIfChanged(ref _tBlinkProps, value);
      }

      public ControlProps TbitmapProps
      {
         get => _tBitmapProps;
         set => this.RaiseAndSetIfChanged(ref _tBitmapProps, value);
      }

      public ControlProps NbitmapProps
      {
         get => _nBitmapProps;
         set => this.RaiseAndSetIfChanged(ref _nBitmapProps, value);
      }

      public ControlProps TmaxProps
      {
         get => _maxSpeedProps;
         set => this.RaiseAndSetIfChanged(ref _maxSpeedProps, value);
      }

      public ControlProps BtrigProps
      {
         get => _bTrigProps;
         set => this.RaiseAndSetIfChanged(ref _bTrigProps, value);
      }

      public ControlProps RbTrigProps
      {
         get => _rbTrigProps;
         set => this.RaiseAndSetIfChanged(ref _rbTrigProps, value);
      }

      public ControlProps StrigProps
      {
         get => _sTrigProps;
         set => this.RaiseAndSetIfChanged(ref _sTrigProps, value);
      }

      public ControlProps HtrigProps
      {
         get => _hTrigProps;
         set => this.RaiseAndSetIfChanged(ref _hTrigProps, value);
      }

      public bool IsMph
      {
         get => _isMph;
         set => this.RaiseAndSetIfChanged(ref _isMph, value);
      }

      public bool IsBeaconAlternate
      {
         get => _isBeaconAlternate;
         set => this.RaiseAndSetIfChanged(ref _isBeaconAlternate, value);
      }

      public string GpsPresent
      {
         get => _gpsPresent;
         set => this.RaiseAndSetIfChanged(ref _gpsPresent, value);
      }

      public string RegSolarMode
      {
         get => _regSolarMode;
         set => this.RaiseAndSetIfChanged(ref _regSolarMode, value);
      }

      public string RegSolarError
      {
         get => _regSolarError;
         set => this.RaiseAndSetIfChanged(ref _regSolarError, value);
      }

      public string RadarError
      {
         get => _radarError;
         set => this.RaiseAndSetIfChanged(ref _radarError, value);
      }

      public string DisplayError
      {
         get => _displayError;
         set => this.RaiseAndSetIfChanged(ref _displayError, value);
      }

      /// <summary>
      /// Kept in step with the drive list by the one-second timer.
      /// </summary>
      public bool ExportUsbEnabled
      {
         get => _exportUsbEnabled;
         set => this.RaiseAndSetIfChanged(ref _exportUsbEnabled, value);
      }

      public bool SendEnabled
      {
         get => _sendEnabled;
         set => this.RaiseAndSetIfChanged(ref _sendEnabled, value);
      }


      public bool ReceiveEnabled
      {
         get => _receiveEnabled;
         set => this.RaiseAndSetIfChanged(ref _receiveEnabled, value);
      }

      public List<string> UsbDongles
      {
         get => _usbDongles;
         set => this.RaiseAndSetIfChanged(ref _usbDongles, value);
      }

      public string SelectedUsbDongle
      {
         get => _selectedUsbDongle;
         set => this.RaiseAndSetIfChanged(ref _selectedUsbDongle, value);
      }

      /// <summary>
      /// Reset to 0 by each validation pass, so these two are never flagged.
      /// </summary>
      public int BorderThicknessTMin
      {
         get => _borderThicknessTMin;
         set => this.RaiseAndSetIfChanged(ref _borderThicknessTMin, value);
      }

      public int BorderThicknessTMax
      {
         get => _borderThicknessTMax;
         set => this.RaiseAndSetIfChanged(ref _borderThicknessTMax, value);
      }

      public int BorderThicknessTblink
      {
         get => _borderThicknessTblink;
         set => this.RaiseAndSetIfChanged(ref _borderThicknessTblink, value);
      }

      public int BorderThicknessTbitmap
      {
         get => _borderThicknessTbitmap;
         set => this.RaiseAndSetIfChanged(ref _borderThicknessTbitmap, value);
      }

      public int BorderThicknessNbitmap
      {
         get => _borderThicknessNbitmap;
         set => this.RaiseAndSetIfChanged(ref _borderThicknessNbitmap, value);
      }

      public int BorderThicknessBtrig
      {
         get => _borderThicknessBtrig;
         set => this.RaiseAndSetIfChanged(ref _borderThicknessBtrig, value);
      }

      public int BorderThicknessRbTrig
      {
         get => _borderThicknessRbTrig;
         set => this.RaiseAndSetIfChanged(ref _borderThicknessRbTrig, value);
      }

      public int BorderThicknessStrig
      {
         get => _borderThicknessStrig;
         set => this.RaiseAndSetIfChanged(ref _borderThicknessStrig, value);
      }

      public int BorderThicknessHtrig
      {
         get => _borderThicknessHtrig;
         set => this.RaiseAndSetIfChanged(ref _borderThicknessHtrig, value);
      }
      #endregion

      #region Commands

      /// <summary>
      /// Created in the constructor and fixed afterwards; the four ImportBitmap commands target
      /// slots 0 to 3.
      /// </summary>
      public ReactiveCommand<Unit, Unit> ExportUsb { get; private set; }
      public ReactiveCommand<Unit, Unit> Send { get; private set; }
      public ReactiveCommand<Unit, Unit> Receive { get; private set; }
      public ReactiveCommand<Unit, Unit> ImportBitmap0 { get; private set; }
      public ReactiveCommand<Unit, Unit> ImportBitmap1 { get; private set; }
      public ReactiveCommand<Unit, Unit> ImportBitmap2 { get; private set; }
      public ReactiveCommand<Unit, Unit> ImportBitmap3 { get; private set; }
      public ReactiveCommand<Unit, Unit> CreateBitmaps { get; private set; }

      #endregion


      #region IDisposable

      /// <summary>
      /// Stops the drive timer and ends both task subscriptions; the class has no finalizer, so
      /// only this call releases them.
      /// </summary>
      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      /// <summary>
      /// The flag is set even when disposing is false, so later calls return at once.
      /// </summary>
      private void Dispose(bool disposing)
      {
         if (_disposed)
            return;

         if (disposing)
         {
            // Disposing the timer also stops it, so the drive scan ends with the window.
            _usbRefreshTimer.Dispose();
            // These subscriptions exist only when the constructor received args.
            _waitForTaskFeedback.Dispose();
            _waitForTaskResult.Dispose();
         }
         _disposed = true;
      }

      #endregion
   }
}

/*
 * Edits one automated task inside an automation manager window: the task type, its target devices,
 * an optional message and its interval. The constructor wires three commands and several property
 * subscriptions. Picking devices asks the parent window which devices other tasks already hold,
 * and reports license changes to it; changing the type releases licenses under the old type and
 * claims them under the new one. Each device entry carries a flag that is set whenever the device
 * or the task settings change, and RefreshAvailableAutomates recomputes the selectable task types
 * from the chosen devices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using DynamicData;
using DynamicData.Binding;
using DynamicData.Kernel;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.gRPCJamLogicClient;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels;


public class AutomateViewModel : ReactiveObject
{
	private Model.Automate _automate;
	/// <summary>
	/// Set only while RefreshAvailableAutomates swaps Type; both Type subscriptions return early
	/// while it is true, so the swap neither moves licenses nor writes to the task.
	/// </summary>
	private bool _prevenTypeChange;
	private TaskType _type;
	private string _minValue;
	/// <summary>
	/// First is the device id; Second is false for devices loaded in the constructor and becomes
	/// true for devices added by the picker or after DirtyAll.
	/// </summary>
	private ObservableCollection<Pair<int, bool>> _deviceIds;
	/// <summary>
	/// Grows with every id removed through the device picker and is not cleared in this class.
	/// </summary>
	private List<int> _removedDeviceIds = new();
	private string _numberOfDevices;
	private string _numberOfMessage;
	private int? _selectedMessage;
	private string _selectedMessageName;
	private MinutesSeconds _minutesSeconds;
	private ObservableCollection<TaskType> _availableAutomate = new();

	public AutomateViewModel(Model.Automate automate, List<int> deviceIds, AutomationManagerViewModel windowVm)
	{
		Automate = automate;
		Type = Automate.Type;
		DeviceIds = new ObservableCollection<Pair<int, bool>>(deviceIds.Select(t => new Pair<int, bool>(t, false)));
		SelectedMessage = Automate.MessageId;
		WindowVm = windowVm;

		// A whole number of minutes is shown in minutes and anything else in seconds: 120 gives
		// Minutes, 90 gives Seconds, and 0 gives Minutes.
		if (automate.Seconds % 60 != 0)
		{
			MinutesSeconds = MinutesSeconds.Seconds;
		}
		else
		{
			MinutesSeconds = MinutesSeconds.Minutes;
		}

		// Opens the picker with the current devices preselected; the criterion runs per device and
		// reads Type as it is when the picker evaluates it.
		PickDevices = ReactiveCommand.Create(() =>
		{
			DevicePickerArgs devicePickerArgs = new DevicePickerArgs
			{
				Devices = JlContext.Client.Containers.Items.Where(c => DeviceIds.Select(d => d.First).Contains(c.Id)).ToList(),
				VisibleTypes = ContainerType.AllDevices | ContainerType.AllCommDevices |
								ContainerType.Route | ContainerType.RadarDataLogger | ContainerType.Vms |
								ContainerType.ResetBox | ContainerType.BlueMacDevice | ContainerType.Regulator | ContainerType.Har |
								ContainerType.Input | ContainerType.VisibilitySensor|ContainerType.WeatherStation|
								ContainerType.LightTower | ContainerType.Tld | ContainerType.Afad|
								ContainerType.Dad,
				Criterion = c =>
				{
					// Shown devices must be communication devices of the currently selected
					// enterprise with a communication setting, which the type checks below
					// dereference.
					if (!(c is CommDevice cd) || c.EnterpriseId != JlContext.Client.SelectedEnterprise.Id ||
						cd.CommunicationSetting == null)
					{
						return false;
					}

					// Hides a device that another task in the same window already covers with the
					// same type when the periods overlap, meaning either period is All or both are
					// equal. Example: this task runs in one period and another GetStatus task set
					// to All holds device 7, so device 7 is hidden.
					if (windowVm.AutomatesByType.Any(a => a != this && a.Type == Type && (a.Automate.PeriodOfDay == Model.Constants.PeriodOfDay.All ||
																Automate.PeriodOfDay == Model.Constants.PeriodOfDay.All ||
																a.Automate.PeriodOfDay == Automate.PeriodOfDay) &&
										a.DeviceIds.Select(d => d.First).Contains(c.Id)))
					{
						return false;
					}

					if (Type == TaskType.GetStatus)
					{
						// Only a RouteDevice whose Type differs from ContainerType.Route
						// qualifies, so a subtype passes but a plain route device does not. All
						// listed device kinds are further limited to non ERLogicPro, non UDP
						// links.
						if ((c is RouteDevice && c.Type != ContainerType.Route) ||
							c is RadarDevice || c is VmsDevice || c is ResetBoxDevice || c is BlueMacDevice ||
							c is RegulatorDevice || c is HarDevice || c is InputDevice || c is VisibilitySensorDevice ||
							c is WeatherStationDevice || c is LightTowerDevice || c is TldDevice || c is AfadDevice ||
							c is DadDevice)
						{
							return cd.CommunicationSetting.TypeOfProtocol != Model.Constants.ProtocolTypes.ERLogicPro &&
								   cd.CommunicationSetting.Type != CommunicationType.Udp;
						}

						return false;
					}
					else if (Type == TaskType.GetModemInformations)
					{
						return cd.CommunicationSetting != null && cd.CommunicationSetting.ModemType != 0;
					}
					else if (Type == TaskType.ActivateMessage)
					{
						return cd.CommunicationSetting != null &&
							   cd.CommunicationSetting.Connectivity != ConnectivityType.Unknown &&
							   c is VmsDevice;
					}
					else if (Type == TaskType.GetBrightness)
					{
						return cd.CommunicationSetting != null &&
							   cd.CommunicationSetting.Connectivity != ConnectivityType.Unknown &&
							   c is VmsDevice;
					}

					// Any other task type accepts every device that passed the enterprise and
					// overlap checks.
					return true;
				}
			};
			var dialogResult = JlContext.Presenters.PresentDevicePickerWindow(devicePickerArgs).ShowModal();
			// A null or false dialog result leaves the selection and the licenses unchanged.
			if (dialogResult.HasValue && dialogResult.Value)
			{
				// These are set differences against the current ids: if the picker returns 1, 2
				// and 4 while the list holds 1, 2 and 3, then 4 is added and 3 is deleted.
				List<int> selectedDeviceIs = devicePickerArgs.SelectedDevices.Select(c => c.Model.Id)
						.Except(DeviceIds.Select(d => d.First)).ToList(),
					deletedIds = DeviceIds.Select(d => d.First).Except(devicePickerArgs.SelectedDevices.Select(c => c.Model.Id)).ToList();
				
				foreach (var selectedDeviceId in selectedDeviceIs.Select(c => new Pair<int, bool>(c, true)))
				{
					DeviceIds.Add(selectedDeviceId);
				}

				// ToList copies the matches first, so removing from DeviceIds does not modify the
				// collection being enumerated.
				foreach (var removed in DeviceIds.Where(d => deletedIds.Contains(d.First)).ToList())
				{
					DeviceIds.Remove(removed);
				}

				RemovedDeviceIds.AddRange(deletedIds);
				// Deleted ids are passed with the last argument true and added ids with false,
				// both under the task's current type.
				WindowVm.AffectLicense(Automate.Type, null, false, deletedIds, true);
				WindowVm.AffectLicense(Automate.Type, null, false, selectedDeviceIs, false);
				// The new device set can change which task types are allowed.
				RefreshAvailableAutomates();
			}
		});

		PickMessage = ReactiveCommand.Create(() =>
		{
			// The message explorer uses the template, parameters and modules of the first selected
			// VMS device; with no VMS device selected the command does nothing.
			var vm = JlContext.Client.Containers.Items.OfType<VmsDevice>()
				.Where(c => DeviceIds.Select(d => d.First).Contains(c.Id)).FirstOrDefault();
			if (vm != null)
			{
				var args = new ExplorerArgs(ExplorerWindowMode.Open, ContainerType.Message, vm.VmsTemplate, vm.MultiParameters, vm.Module.ToList());
				var dialogResult = JlContext.Presenters.PresentExplorerWindow(args).ShowModal();
				if (dialogResult.HasValue && dialogResult.Value)
				{
					if (args.SelectedFile is Message message)
					{
						SelectedMessage = message.Id;
					}
				}
			}
		});

		// Asks for confirmation before pushing the task's interval to the devices as their log
		// interval.
		SetLogInterval = ReactiveCommand.CreateFromTask(async () =>
		{
			var result = JlContext.MessageBox.Show("WARNING" + Environment.NewLine + Environment.NewLine +
													"This will delete all accumulated historic data on devices that are not already at this frequency." + Environment.NewLine +
													"Only supported for traffic statistic data on speed sensor devices." + Environment.NewLine + 
													"A shorter log interval results in higher operational costs.",LocalizationResource.Warning,
				TaskDialogInterop.TaskDialogCommonButtons.YesNo, TaskDialogInterop.TaskDialogIcon.Information);

			// Anything other than Yes, including closing the dialog, cancels without contacting
			// the server.
			if (result != TaskDialogInterop.TaskDialogSimpleResult.Yes)
			{
				return;
			}
			
			var devices = JlContext.Client.Containers.Items.Where(c => DeviceIds.Select(d => d.First).Contains(c.Id))
				.ToList();

			// Only radar devices among the selected ones are sent, with the task's Seconds as the
			// interval.
			await JlContext.Client.SetLogInterval(devices.OfType<RadarDevice>().Select(t => t.Id).ToList(),
				TimeSpan.FromSeconds(Automate.Seconds));
		});
		
		// Keeps the device count text in step with additions and removals.
		RxHelpers.SubscribeEx(this.WhenAnyValue(t => t.DeviceIds.Count), t=>
		{
			NumberOfDevices = $"{t} {LocalizationResource.Devices}";
		});

		RxHelpers.SubscribeAsync(this.WhenAnyValue(t => t.SelectedMessage), async t =>
		{
			// The count is 1 or 0, because a task holds at most one message.
			NumberOfMessage = $"{(t.HasValue?1:0)} Message";
			if (t.HasValue)
			{
				// The message is loaded before the lookup so that its name can be read; if the
				// lookup finds no Message, the previous name text stays.
				await JlContext.Client.GetContainers(new List<int>{t.Value});
				if (JlContext.Client.Containers.Lookup(t.Value).ValueOrDefault() is Message message)
				{
					SelectedMessageName = $" {LocalizationResource.MessageName}: {message.Name}";
				}
			}
			else
			{
				SelectedMessageName = String.Empty;
			}
		});

		// The true argument makes this fire before the change with the old type, so the licenses
		// held under that type are passed with the last argument true.
		RxHelpers.SubscribeEx(this.ObservableForProperty(t => t.Type, t => t, true), t =>
		{
			if (_prevenTypeChange)
			{
				return;
			}

			WindowVm.AffectLicense(t, null, false, DeviceIds.Select(d => d.First).ToList(), true);
		});

		// Fires after the change with the new type: licenses are passed under it with the last
		// argument false, the model is updated, and every device is flagged.
		RxHelpers.SubscribeEx(this.ObservableForProperty(t => t.Type, t => t, false), t =>
		{
			if (_prevenTypeChange)
			{
				return;
			}

			WindowVm.AffectLicense(t, null, false, DeviceIds.Select(d => d.First).ToList(), false);
			Automate.Type = t;
			DirtyAll();
		});

		// Changes to the interval, the period of day or the message flag every device, just as a
		// type change does.
		RxHelpers.SubscribeEx(this.ObservableForProperty(t => t.Automate.Seconds),
			t =>
			{
				DirtyAll();
			});
		RxHelpers.SubscribeEx(this.ObservableForProperty(t => t.Automate.PeriodOfDay),
			t =>
			{
				DirtyAll();
			});
		RxHelpers.SubscribeEx(
			this.ObservableForProperty(t => t.SelectedMessage),
			t =>
			{
				DirtyAll();
			});
		RefreshAvailableAutomates();
	}

	/// <summary>
	/// Sets the flag on each current entry; entries the picker adds later already carry it.
	/// </summary>
	public void DirtyAll()
	{
		foreach (var deviceId in DeviceIds)
		{
			deviceId.Second = true;
		}
	}

	/// <summary>
	/// Rebuilds the list of types offered for this task. Because All is true for an empty set, a
	/// task with no devices is offered every type the user may see.
	/// </summary>
	private void RefreshAvailableAutomates()
	{
		_prevenTypeChange = true;
		// The temporary switch to GetStatus, which every list built here contains, and the restore
		// below both happen with the guard set, so the Type subscriptions skip them.
		var type = Type;
		Type = TaskType.GetStatus;
		// Modem information requires every selected device to be a communication device with a
		// nonzero modem type; messages require every selected device to be a VMS device with known
		// connectivity.
		bool commuDevSelected =
			JlContext.Client.Containers.Items.Where(t => DeviceIds.Select(d => d.First).Contains(t.Id))
					.All(t => t is CommDevice cd && cd.CommunicationSetting != null && cd.CommunicationSetting.ModemType != 0),
			vmsDevSelected =
				JlContext.Client.Containers.Items.Where(t => DeviceIds.Select(d => d.First).Contains(t.Id))
						.All(t => t is VmsDevice vm && vm.CommunicationSetting != null && vm.CommunicationSetting.Connectivity != ConnectivityType.Unknown);
		if (commuDevSelected)
		{
			AvailableAutomate = new ObservableCollection<TaskType>
			{
				TaskType.GetStatus, TaskType.GetModemInformations
			};
		}
		else
		{
			AvailableAutomate = new ObservableCollection<TaskType>
			{
				TaskType.GetStatus
			};
		}

		if (vmsDevSelected)
		{
			AvailableAutomate.Add(TaskType.ActivateMessage);
			// GetBrightness is offered only to administrators, and only when the VMS condition
			// holds.
			if (WindowVm.IsJlAdmin)
			{
				AvailableAutomate.Add(TaskType.GetBrightness);
			}
		}
		// The saved type is restored even when the new list no longer contains it.
		Type = type;
		_prevenTypeChange = false;
	}

	public Model.Automate Automate
	{
		get
		{
			return _automate;
		}
		set
		{
			this.RaiseAndSetIfChanged(ref _automate, value);
		}
	}

	public TaskType Type
	{
		get
		{
			return _type;
		}
		set
		{
			this.RaiseAndSetIfChanged(ref _type, value);
		}
	}

	public string MinValue
	{
		get
		{
			return _minValue;
		}
		set
		{
			this.RaiseAndSetIfChanged(ref _minValue, value);
		}
	}

	public ObservableCollection<Pair<int, bool>> DeviceIds
	{
		get
		{
			return _deviceIds;
		}
		set
		{
			this.RaiseAndSetIfChanged(ref _deviceIds, value);
		}
	}

	public List<int> RemovedDeviceIds
	{
		get
		{
			return _removedDeviceIds;
		}
		set
		{
			this.RaiseAndSetIfChanged(ref _removedDeviceIds, value);
		}
	}

	public string NumberOfDevices
	{
		get
		{
			return _numberOfDevices;
		}
		set
		{
			this.RaiseAndSetIfChanged(ref _numberOfDevices, value);
		}
	}

	public string NumberOfMessage
	{
		get
		{
			return _numberOfMessage;
		}
		set
		{
			this.RaiseAndSetIfChanged(ref _numberOfMessage, value);
		}
	}

	public int? SelectedMessage
	{
		get
		{
			return _selectedMessage;
		}
		set
		{
			this.RaiseAndSetIfChanged(ref _selectedMessage, value);
		}
	}

	public string SelectedMessageName { get => _selectedMessageName; set => this.RaiseAndSetIfChanged(ref _selectedMessageName, value); }

	public MinutesSeconds MinutesSeconds { get => _minutesSeconds; set => this.RaiseAndSetIfChanged(ref _minutesSeconds, value); }

	public ObservableCollection<TaskType> AvailableAutomate
	{
		get
		{
			return _availableAutomate;
		}
		set
		{
			this.RaiseAndSetIfChanged(ref _availableAutomate, value);
		}
	}

	public ReactiveCommand<Unit, Unit> PickDevices { get; private set; }

	public ReactiveCommand<Unit, Unit> PickMessage { get; private set; }

	public ReactiveCommand<Unit, Unit> SetLogInterval { get; private set; }

	/// <summary>
	/// The owning window, which supplies the other tasks for the overlap check, the admin flag and
	/// the license bookkeeping.
	/// </summary>
	private AutomationManagerViewModel WindowVm { get; set; }
}

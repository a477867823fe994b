using System.Text.RegularExpressions;
using BelteDex.JamLogic.Model.CommunicationSettings;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.Utilities
{
	public static class DeviceUtility
	{
		/// <summary>
		/// Special case where - can support vms virtual but only few type and need to validate other part.
		/// </summary>
		public static bool SupportVirtual(Device dev)
		{
			if (dev is not CommDevice c)
				return false;

			switch (c.Type)
			{
				case ContainerType.Vms:
				case ContainerType.RadarDataLogger:
				case ContainerType.Tld:
				case ContainerType.Rtms:
				case ContainerType.UsbRadarLogger:
				case ContainerType.SpeedTrailer:
				case ContainerType.LightTower:
				case ContainerType.Mfi:
				case ContainerType.WorkzoneMarker:
				case ContainerType.Afad:
				case ContainerType.Dad:
					/* these has virtual webpage in Wocp and need to be alive in graph connection */
					if (c.CommunicationSetting.TypeOfProtocol == ProtocolTypes.SierraWireless)
						return false;
					return true;
				default:
					return false;
			}
		}

		public static CommDevice FillPropertiesFromAutoDetectResult(CommDevice originalDevice, CommDevice autoDetected)
		{
			if (originalDevice.Type != autoDetected.Type)
				throw new Exception("Auto-detect type different than expected.");

			originalDevice.Module = autoDetected.Module;
			// A template named "Sp0" on the configured device is kept; any other or missing
			// template is replaced by the detected one.
			if (originalDevice.Template == null
				|| originalDevice.Template.Name != "Sp0" /* new device */)
			{
				originalDevice.Template = autoDetected.Template;
			}
			originalDevice.CanSupportVip16HybridMode = autoDetected.CanSupportVip16HybridMode;
			originalDevice.PushOptions = autoDetected.PushOptions;
			originalDevice.SerialNumber = autoDetected.SerialNumber;

			// Hybrid capability is read after the copy above, so this reflects the detected
			// device, not the old configuration.
			if (originalDevice.CanSupportVip16HybridMode)
			{
				/* if device support hybridMode and we use hybridmode - best to fill the source as hybrid too */
				originalDevice.CommunicationSetting.GpsSourceType = GpsSourceTypes.Device;
			}
			else if (originalDevice.CommunicationSetting.TypeOfProtocol != ProtocolTypes.Vip16)
			{
				/* Virtual to normal could have hybridmode but normal cannot have hybrid */
				originalDevice.CommunicationSetting.TypeOfProtocol &= ~ProtocolTypes.HybridMode;
			}

			// VipPush follows CanSupportVipPush, so the protocol flag is set or cleared to match
			// the device on every auto-detect.
			if (originalDevice.CanSupportVipPush)
			{
				/* Note: this may cause issue when swutching from vip13 to vip15 */
				originalDevice.CommunicationSetting.TypeOfProtocol |= ProtocolTypes.VipPush;
			}
			else
			{
				originalDevice.CommunicationSetting.TypeOfProtocol &= ~ProtocolTypes.VipPush;
			}

			if (autoDetected.Position != null)
			{
				originalDevice.Position = autoDetected.Position;
			}
			// A position at exactly 0,0 is treated as having no fix and is cleared, so later code
			// sees null rather than a point off the coast of Africa.
			if (originalDevice.Position != null
				&& Math.Abs(originalDevice.Position.Latitude) < double.Epsilon
				&& Math.Abs(originalDevice.Position.Longitude) < double.Epsilon)
			{
				originalDevice.Position = null;
			}

			// Casts assume both devices are the subclass matching Type; the type check at the top
			// makes both sides the same kind.
			switch (originalDevice.Type)
			{
				case ContainerType.Vms:
					((VmsDevice)originalDevice).MultiParameters = SerializableClone.Clone(((VmsDevice)autoDetected).MultiParameters);
					break;
				case ContainerType.RadarDataLogger:
				case ContainerType.Rtms:
					((RadarDataLoggerDevice)originalDevice).RadarSetupParameters = SerializableClone.Clone(((RadarDataLoggerDevice)autoDetected).RadarSetupParameters);
					break;

				case ContainerType.Tld:
					((TldDevice)originalDevice).Pattern = ((TldDevice)autoDetected).Pattern;
					((TldDevice)originalDevice).DrivingSide = ((TldDevice)autoDetected).DrivingSide;
					((TldDevice)originalDevice).UnitsPositions = ((TldDevice)autoDetected).UnitsPositions;
					((TldDevice)originalDevice).UnitMode = ((TldDevice)autoDetected).UnitMode;
					((TldDevice)originalDevice).IdleMode = ((TldDevice)autoDetected).IdleMode;
					((TldDevice)originalDevice).TldDeviceType = ((TldDevice)autoDetected).TldDeviceType;
					originalDevice.Description = autoDetected.Description;
					break;

				case ContainerType.Ptss:
					((PtssDevice)originalDevice).TrafficLightIntersections = SerializableClone.Clone(((PtssDevice)autoDetected).TrafficLightIntersections);
					break;

				case ContainerType.UsbRadarLogger:
					((UsbRadarLoggerDevice)originalDevice).SubAddress = ((UsbRadarLoggerDevice)autoDetected).SubAddress;
					((NetworkCommunicationSetting)originalDevice.CommunicationSetting).SubAddress = ((UsbRadarLoggerDevice)autoDetected).SubAddress;
					break;

				case ContainerType.SpeedTrailer:
					((SpeedTrailerDevice)originalDevice).SubAddress = ((SpeedTrailerDevice)autoDetected).SubAddress;
					((NetworkCommunicationSetting)originalDevice.CommunicationSetting).SubAddress = ((SpeedTrailerDevice)autoDetected).SubAddress;
					((SpeedTrailerDevice)originalDevice).Options = ((SpeedTrailerDevice)autoDetected).Options;
					((VmsDevice)originalDevice).MultiParameters = SerializableClone.Clone(((VmsDevice)autoDetected).MultiParameters);

					break;
			}

			// Runs after the VipPush flag is settled so PushOptions exists whenever push is on; a
			// forced VMS push from detection is only ever turned on here, never off.
			if (originalDevice.CommunicationSetting.TypeOfProtocol.HasFlag(ProtocolTypes.VipPush))
			{
				if (originalDevice.PushOptions == null)
				{
					originalDevice.PushOptions = new PushOptions();
				}

				if (autoDetected.PushOptions?.ForcePushVmsActif == true)
				{
					originalDevice.PushOptions.ForcePushVmsActif = true;
				}
			}

			return originalDevice;
		}

		public static DeviceDirection ConvertLaneDirection(LaneDirection direction)
		{
			switch (direction)
			{
				case LaneDirection.EB:
					return DeviceDirection.EB;
				case LaneDirection.NB:
					return DeviceDirection.NB;
				case LaneDirection.WB:
					return DeviceDirection.WB;
				case LaneDirection.SB:
					return DeviceDirection.SB;
			}

			return DeviceDirection.Unset;
		}

		public static bool IsAlarmValid(CommDevice c, AlarmType alarmType)
		{
			if (c == null)
				return false;

			// Routes of these two types count as supporting the no-speed and incomplete-route
			// alarms.
			bool checkIrfrMode = c is RouteDevice route
			                     && (route.RouteType == RouteTypes.UKntis || route.RouteType == RouteTypes.Wejo);
			switch (alarmType)
			{
				case AlarmType.GeoFence:
					return c.CommunicationSetting != null && c.CommunicationSetting.GpsSourceType != GpsSourceTypes.None;
				case AlarmType.DashcamVideo:
					return c is BlackVueDevice;
				case AlarmType.SlowTraffic:
					return c is RadarDevice or SpeedTrailerDevice or RouteDevice;
				case AlarmType.NoSpeed:
					return c is RadarDevice or SpeedTrailerDevice or WeatherStationDevice || checkIrfrMode;
				case AlarmType.DefectivePixel:
					return c is VmsDevice;
				case AlarmType.DisplayChanged:
					return c is VmsDevice or MfiDevice;
				case AlarmType.DeploymentStatusChanged:
					return c is MfiDevice;
				case AlarmType.DeviceOff:
					return c.CommunicationSetting != null && c.CommunicationSetting.TypeOfProtocol.HasFlag(ProtocolTypes.VipPush);
				case AlarmType.RouteLength:
					return c is RouteDevice;
				case AlarmType.IncompleteRoute:
					return checkIrfrMode;
				case AlarmType.PhasePlanChanged:
					return c is TldDevice;
				case AlarmType.LampDefect:
					return c is TldDevice or DadDevice;
			}

			/* no test but seem valid from device list */
			return true;
		}

		public static bool IsWorker(this ContainerBase c)
		{
			return c is SasTagDevice {SasProperties.Type: SasTypes.VM_0001};
		}

		public static bool JlAdminOnly(this ContainerBase c)
		{
			if (c.Type == ContainerType.ExternalWorkzoneFolder)
				return true;

			return false;
		}

		/// <summary>
		/// Sorts so the first device is the one met first when travelling in that direction; any
		/// other direction returns null, and a device without a Position throws.
		/// </summary>
		public static List<Device> ReorderDevices(DeviceDirection direction, List<Device> devices)
		{
			List<Device> orderedList = null;
			switch (direction)
			{
				case DeviceDirection.NB:
					orderedList = devices.OrderBy(t => t.Position.Latitude).ToList();
					break;
				case DeviceDirection.SB:
					orderedList = devices.OrderByDescending(t => t.Position.Latitude).ToList();
					break;
				case DeviceDirection.EB:
					orderedList = devices.OrderBy(t => t.Position.Longitude).ToList();
					break;
				case DeviceDirection.WB:
					orderedList = devices.OrderByDescending(t => t.Position.Longitude).ToList();
					break;
			}
			return orderedList;
		}

		/// <summary>
		/// Returns null when the name has no digits, the point lies outside every known region, or
		/// the region rule does not apply.
		/// </summary>
		public static bool? RoadNameIsEastWest(string roadName, GpsPosition point, string classification = null)
		{
			if (string.IsNullOrEmpty(roadName))
				return null;
			var match = Regex.Match(roadName, @"\d+");
			if (match.Success)
			{
				// Only the first run of digits counts, so "I-95 Bypass 2" uses 95; a run too long
				// for int makes int.Parse throw.
				var isEvenRoad = int.Parse(match.Value) % 2 == 0;
				bool? isEastWest = null;

				/**
				 *	-  All roads (except interstates) in North East and New Brunswick are east-west roads.
				 *			Latitude > 45 and Longitude < -55 and Longitude > -79
				 *	-	All roads (except interstates) in Manitoba to Rockies are North-South roads.
				 *			Latitude > 49 and Longitude > -102 and Longitude < -89
				 *	-	Interstates in US are east-west with even numbers
				 *		and North-South with odd numbers.
				 *	-	All Highway in Europe that start with letter 'E' are West-East, Else
				 *		Latitude > 37 and Longitude > -10 and Longitude < 90
				 */

				if (point.Latitude > 45 && point.Longitude > -79 && point.Longitude < -55) // Norta East and New Brunswick
					isEastWest = true;
				else if (point.Latitude > 49 && point.Longitude > -102 && point.Longitude < -89) // Manitoba to Rockies
					isEastWest = false;
				else if (point.Latitude < 49 && point.Latitude > 25 && point.Longitude > -125 && point.Longitude < -65) // US
				{
					// Inside the US box this sub-area north of 42 and between -82.5 and -74.5
					// gives no answer, so the method returns null.
					if (point.Latitude > 42 && (point.Longitude > -82.5 && point.Longitude < -74.5)) // excluded area
					{
						//nothing can be determined
					}
					else if (string.IsNullOrEmpty(classification) || classification == "motorway" || classification == "trunk") // highway
					{
						// Within the US, only the highway classes or a missing classification
						// decide; any other classification leaves the answer null.
						isEastWest = true;
					}
				}
				else if (point.Latitude > 37 && point.Longitude > -10 && point.Longitude < 90 && roadName.StartsWith("E")) // Europe
					isEastWest = true;

				if (isEastWest == null)
					return null;

				// The result is true when parity agrees with the region rule: road 80 where the
				// rule says east-west gives true, road 81 gives false.
				return ((isEvenRoad && isEastWest.Value) || (!isEvenRoad && !isEastWest.Value));
			}
			return null;
		}

		public static bool SupportVtouchComponents(this Device device, bool checkSupportHardwaresInfoJson = false)
		{
			if (device == null || device.Module == null)
				return false;
			
			var isBelteDexVip = false;
			// TLD devices need TMG 2.196 or later, others 2.186 or later, and in both cases the
			// major version must be 2.
			if (device.Module.Any(t => t.Model.ToUpper().Contains("TLD")))
			{
				isBelteDexVip = IsTmgVersionOverOrEqual(device.Module, 2, 196, true);
			}
			else
			{
				isBelteDexVip = IsTmgVersionOverOrEqual(device.Module, 2, 186, true);
			}

			var isSamaVip = false;
			if (device.Module.Any(t =>
				 t.Model.ToUpper().Contains(
					 "SAMA"))) /* this may not be fully valid. Once the SAMA module has Make value */
			{
				isSamaVip = true;
			}
			else
			{
				/* we cannot use VIP16/VipPush improve if in TestMode because in TestMode every hardwares support VIP16/VipPush mode. */
				if (device is VmsDevice vmsDevice)
				{
					if (vmsDevice.CanSupportVip16HybridMode || (vmsDevice.CommunicationSetting != null && vmsDevice.CommunicationSetting.TypeOfProtocol.HasFlag(ProtocolTypes.VipPush)))
					{
						// Hybrid or push VMS devices with no BELTEDEX make module are taken as
						// SAMA.
						if (!device.Module.Any(t => t.Make.ToUpper().Contains("BELTEDEX")))
						{
							isSamaVip = true;
						}
					}
				}
			}

			// When the hardware info json is required, only the version check counts and the SAMA
			// path is ignored.
			if (checkSupportHardwaresInfoJson)
			{
				/* Device info json support is only provided by BelteDex vip. Removing sama because there seems to be an issue with device info json.*/
				return isBelteDexVip;
			}
			
			return isBelteDexVip || isSamaVip;
		}

		// TMG - APC6042F,2.196.0.b
		public static Version ParseVersion(string version)
		{
			// Only the leading numeric components are kept, so a letter suffix such as ".b" is dropped.
			var numericPart = Regex.Match(version, @"\d+(\.\d+){0,3}");
			if (numericPart.Success)
				version = numericPart.Value;

			// A bare number such as "3" is read as 3.0, since Version.Parse rejects a single
			// component.
			if (!version.Contains('.'))
				return new Version(int.Parse(version), 0);

			return Version.Parse(version);
		}

		// Checks to see if the device is a TMG and has minimal version requirement
		public static bool IsTmgVersionOverOrEqual(IEnumerable<Module> module, int major, int minor, bool exactMatch = false)
		{
			bool tmgHasMinVersion = false;
			IEnumerable<Module> validTmgModule = module.Where(T => T.Type == ModuleType.Software && (T.Model.ToUpper().Contains("TMG") || T.Model.ToUpper().Contains("CLC")));
			if (validTmgModule.Any())
			{
				// TMG module must have the current Software version in the property "Model" and not in the property "Version"
				// It is not OK to compare with empty/null property "Model".
				string[] ver = validTmgModule.First().Model.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
				if (ver.Length >= 2)
				{
					Version deviceVersion = ParseVersion(ver[1]);
					// With exactMatch the major must equal the one asked for, so 3.0 fails a 2.196
					// check even though it is higher; 2.200 passes and 2.150 fails.
					tmgHasMinVersion = deviceVersion >= new Version(major, minor) && (!exactMatch || deviceVersion.Major == major);
				}
			}
			return tmgHasMinVersion;
		}
	}
}

/*
 * Gives workflow scripts typed shortcuts for reading a device's latest log values. Each overload
 * pairs a log-type enum with its DeviceLogType and passes the enum value on as an untyped
 * sub-type. Every call ends in one of the three virtual indexers, which forward to the expression
 * base given to the constructor. Overloads without nbr return one row through GetLastLogValue, and
 * overloads with nbr return a list through GetLastLogValues. The lane overloads are the only ones
 * that supply a log id.
 */
using System.Collections.Generic;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.PythonWorkflows
{
	public class LogExtrapolationList
	{
		/// <summary>
		/// Target of every lookup; it is set only by the constructor that takes an expression base.
		/// </summary>
		private readonly LogExtrapolationExpressionBase _expressionBase;

		public LogExtrapolationList()
		{
		}

		public LogExtrapolationList(LogExtrapolationExpressionBase expressionBase)
		{
			_expressionBase = expressionBase;
		}

		/// <summary>
		/// Single-row shortcuts. Each one picks the DeviceLogType that matches its enum type and
		/// passes the enum value as subTypeValue with a null logId.
		/// </summary>
		public LogExtrapolationRow this[int deviceId, RadarLogType radarLogType] => this[deviceId, DeviceLogType.Radar, radarLogType];
		public LogExtrapolationRow this[int deviceId, SpeedLogType speedLogType] => this[deviceId, DeviceLogType.Speed, speedLogType];
		public LogExtrapolationRow this[int deviceId, MeasurementLogType measurementLogType] => this[deviceId, DeviceLogType.Measurement, measurementLogType];
		public LogExtrapolationRow this[int deviceId, VoltageLogType voltageLogType] => this[deviceId, DeviceLogType.Voltage, voltageLogType];
		public LogExtrapolationRow this[int deviceId, DirectionLogType directionLogType] => this[deviceId, DeviceLogType.Direction, directionLogType];

		/// <summary>
		/// List shortcuts. These are the same mappings as the single-row ones, with nbr passed
		/// unchanged as the final argument of GetLastLogValues.
		/// </summary>
		public List<LogExtrapolationRow> this[int deviceId, int nbr, SpeedLogType speedLogType] => this[deviceId, nbr, DeviceLogType.Speed, speedLogType];
		public List<LogExtrapolationRow> this[int deviceId, int nbr, MeasurementLogType measurementLogType] => this[deviceId, nbr, DeviceLogType.Measurement, measurementLogType];
		public List<LogExtrapolationRow> this[int deviceId, int nbr, DirectionLogType directionLogType] => this[deviceId, nbr, DeviceLogType.Direction, directionLogType];
		public List<LogExtrapolationRow> this[int deviceId, int nbr, RadarLogType radarLogType] => this[deviceId, nbr, DeviceLogType.Radar, radarLogType];

		/// <summary>
		/// Downstream radar values use their own enum type, so they resolve to
		/// DeviceLogType.DownstreamRadar and never to DeviceLogType.Radar.
		/// </summary>
		public LogExtrapolationRow this[int deviceId, DownstreamRadarLogType radarLogType] => this[deviceId, DeviceLogType.DownstreamRadar, radarLogType];
		public List<LogExtrapolationRow> this[int deviceId, int nbr, DownstreamRadarLogType radarLogType] => this[deviceId, nbr, DeviceLogType.DownstreamRadar, radarLogType];

		public LogExtrapolationRow this[int deviceId, TemperatureLogType radarLogType] => this[deviceId, DeviceLogType.Temperature, radarLogType];
		public List<LogExtrapolationRow> this[int deviceId, int nbr, TemperatureLogType radarLogType] => this[deviceId, nbr, DeviceLogType.Temperature, radarLogType];

		public LogExtrapolationRow this[int deviceId, PercentageLogType radarLogType] => this[deviceId, DeviceLogType.Percentage, radarLogType];
		public List<LogExtrapolationRow> this[int deviceId, int nbr, PercentageLogType radarLogType] => this[deviceId, nbr, DeviceLogType.Percentage, radarLogType];

		/// <summary>
		/// laneId becomes the logId and the category becomes DeviceLogType.Lane, so a lane lookup
		/// such as (7, someRadarType, 2) calls GetLastLogValue(7, Lane, 2, someRadarType).
		/// </summary>
		public LogExtrapolationRow this[int deviceId, RadarLogType radarLogType, int laneId] => this[deviceId, DeviceLogType.Lane, laneId, radarLogType];
		public List<LogExtrapolationRow> this[int deviceId, int nbr, RadarLogType radarLogType, int laneId] => this[deviceId, nbr, DeviceLogType.Lane, laneId, radarLogType];

		/// <summary>
		/// The untyped overloads ask for a whole log category with a null sub-type.
		/// </summary>
		public LogExtrapolationRow this[int deviceId, DeviceLogType logType] => this[deviceId, logType, null];
		public List<LogExtrapolationRow> this[int deviceId, int nbr, DeviceLogType logType] => this[deviceId, nbr, logType, null];

		/// <summary>
		/// Chains to the four-argument indexer with a null logId.
		/// </summary>
		public LogExtrapolationRow this[int deviceId, DeviceLogType logType, object subTypeValue] => this[deviceId, logType, null, subTypeValue];
		/// <summary>
		/// Every single-row overload ends here. It is virtual, so a subclass can answer lookups
		/// without using _expressionBase.
		/// </summary>
		public virtual LogExtrapolationRow this[int deviceId, DeviceLogType logType, int? logId, object subTypeValue] => _expressionBase.GetLastLogValue(deviceId, logType, logId, subTypeValue);

		/// <summary>
		/// Passes a null logId directly to GetLastLogValues instead of chaining to the
		/// five-argument list indexer, so overriding one of these does not affect the other.
		/// </summary>
		public virtual List<LogExtrapolationRow> this[int deviceId, int nbr, DeviceLogType logType, object subTypeValue] => _expressionBase.GetLastLogValues(deviceId, logType, null, subTypeValue, nbr);
		public virtual List<LogExtrapolationRow> this[int deviceId, int nbr, DeviceLogType logType, int? logId, object subTypeValue] => _expressionBase.GetLastLogValues(deviceId, logType, logId, subTypeValue, nbr);
	}
}

/*
 * Makes a fixed set of enum types, including the system DayOfWeek, display through a converter
 * whose text comes from LocalizationResource's resource manager, by attaching a
 * TypeConverterAttribute to each type at runtime through TypeDescriptor.
 */
using System;
using System.ComponentModel;
using System.Resources;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
	 class LocalizedEnumConverter : ResourceEnumConverter
	{
		static private void AddLocalizedEnumConverterAttribute(params Type[] Types)
		{
			foreach (var Type in Types)
			{
				TypeDescriptor.AddAttributes(Type, new TypeConverterAttribute(typeof(LocalizedEnumConverter)));
			}
		}
		/// <summary>
		/// A static constructor runs once, on first use of this class, so the listed enums get this
		/// converter only after something has touched the class.
		/// </summary>
		static LocalizedEnumConverter()
		{
			AddLocalizedEnumConverterAttribute(typeof(DeviceLogType), 
				typeof(VoltageLogType), 
				typeof(TemperatureLogType), 
				typeof(IlluminationLogType), 
				typeof(RadarLogType),
				typeof(DayOfWeek),
				typeof(WeekDays), 
				typeof(EventLogMode),
				typeof(EventLogStatus));
		}

		public LocalizedEnumConverter(Type type) : base(type, LocalizationResource.ResourceManager)
		{
		}
	}
}

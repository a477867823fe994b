/*
 * Tells whether a TldActuators flag set includes any of the four preemption flags, returning
 * Visible or Collapsed when the binding target is Visibility and a bool otherwise.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using BelteDex.JamLogic.Model.TLD;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
	public class PhasePlanHasPreemptionConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			bool retval = true;
			
			// A null value counts as no preemption.
			if(value == null)
			{
				retval = false;
			}
			else
			{
				var plan = (TldActuators)value;
				// One flag is enough; e.g. Preemption2 alone gives true.
				retval = 
					plan.HasFlag(TldActuators.Preemption1) ||
					plan.HasFlag(TldActuators.Preemption2) ||
					plan.HasFlag(TldActuators.Preemption3) ||
					plan.HasFlag(TldActuators.Preemption4);

			}

			if (targetType == typeof (Visibility))
			{
				return retval ? Visibility.Visible : Visibility.Collapsed;
			}
			else
			{
				return retval;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}

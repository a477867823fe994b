/*
 * Shows a list of organisation ids as enterprise names, one per line, looked up in
 * JlContext.Client.Enterprises.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using DynamicData.Kernel;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
	public class OrgIdListToOrgNamesConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Only a List<int> is accepted; other values, including other int collections, give an
			// empty string.
			var ids = value as List<int>;
			if (ids == null)
				return string.Empty;

			var names = new List<string>();
			foreach (var id in ids)
			{
				var enterpriseOpt = JlContext.Client.Enterprises.Lookup(id);
				// Ids with no entry give null here and are skipped, so ids 1 and 99 with only 1
				// known show one name.
				var enterprise = enterpriseOpt.ValueOrDefault();
				if (enterprise != null)
					names.Add(enterprise.Name);
			}
			
			return string.Join(Environment.NewLine, names);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}

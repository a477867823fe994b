/*
 * Unwraps view-model items into ContainerBase model objects for binding:
 * ObjectsToContainersConverter handles collections and ObjectToContainerConverter single objects.
 * Both recognise DeviceViewModel (taking its Device), HierarchyViewModel (its Container),
 * ContainerBase itself and IsSelectedViewModel<ContainerBase> (its Model), checked in that order.
 * Conversion goes one way only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
	/// <summary>
	/// Convert a List of objects to a collection of ContainerBase object
	/// </summary>
	public class ObjectsToContainersConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Anything not enumerable, including null, gives an empty sequence rather than null.
			var valueCollection = value as IEnumerable;
			if (valueCollection == null)
				return Enumerable.Empty<ContainerBase>();

			// The first kind found among the items decides the result and items of other kinds are
			// dropped; e.g. a list holding a DeviceViewModel and a ContainerBase yields only the
			// device's Device. Each match returns a new List.
			if (value is IEnumerable<DeviceViewModel> || valueCollection.OfType<DeviceViewModel>().FirstOrDefault() != null)
				return valueCollection.OfType<DeviceViewModel>().Select(model => model.Device).ToList();

			if (value is IEnumerable<HierarchyViewModel> || valueCollection.OfType<HierarchyViewModel>().FirstOrDefault() != null)
				return valueCollection.OfType<HierarchyViewModel>().Select(model => model.Container).ToList();

			if (value is IEnumerable<ContainerBase> || valueCollection.OfType<ContainerBase>().FirstOrDefault() != null)
				return valueCollection.OfType<ContainerBase>().ToList();

			if (value is IEnumerable<IsSelectedViewModel<ContainerBase>> || valueCollection.OfType<IsSelectedViewModel<ContainerBase>>().FirstOrDefault() != null)
				return valueCollection.OfType<IsSelectedViewModel<ContainerBase>>().Select(t => t.Model).ToList();

			// A collection holding none of these kinds gives an empty sequence.
			return Enumerable.Empty<ContainerBase>();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}

	public class ObjectToContainerConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var device = value as DeviceViewModel;
			if (device != null) return device.Device;
			var folder = value as HierarchyViewModel;
			if (folder != null) return folder.Container;
			if (value is ContainerBase) return value;
			var selected = value as IsSelectedViewModel<ContainerBase>;
			// An unrecognised value or null gives null.
			return selected != null ? selected.Model : null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}

/*
 * Picks a WPF data template for a picker item by testing the model inside an
 * IsSelectedViewModel<object> for string, Enterprise, User or any enum, then looking up the
 * matching named resource.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Security;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels;

public class PickerViewItemDataTemplateSelector:DataTemplateSelector
{
	public override DataTemplate SelectTemplate(object item, DependencyObject container)
	{
		// FindResource searches upward from the container element, so a container that is not a
		// FrameworkElement, or a null item, skips every lookup.
		if (container is FrameworkElement element && item != null)
		{
			if (item is IsSelectedViewModel<object> isSelectedViewModel)
			{
				var model = isSelectedViewModel.Model;
				if (model is string s)
				{
					return element.FindResource("StringDataTemplate") as DataTemplate;
				}
				else if(model is Enterprise enterprise)
				{
					return element.FindResource("OrganizationDataTemplate") as DataTemplate;
				}
				else if (model is User user)
				{
					return element.FindResource("UserDataTemplate") as DataTemplate;
				}
				else if(model is Enum e)
				{
					return element.FindResource("EnumDataTemplate") as DataTemplate;
				}
			}
		}

		// Unmatched models also reach this null, which leaves WPF its default presentation.
		return null;
	}
}

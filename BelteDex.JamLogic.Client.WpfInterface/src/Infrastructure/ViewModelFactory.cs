/*
 * Builds view models by name through reflection, or directly through typed factory methods, and
 * disposes them when asked. Create prefixes the name with the ViewModels namespace, looks the type
 * up in this assembly, and rejects names that are missing or do not implement IViewModel. It then
 * calls the constructor that fits the args. Destroy disposes only view models that implement
 * IDisposable.
 */
using System;
using System.Collections.Generic;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.VIP16.CarteTete;

namespace BelteDex.JamLogic.Client.WpfInterface.Infrastructure
{
    /// <summary>
    /// Creates the view models of 005. A window's view model is found by its class name in the
    /// ViewModels namespace and built with its Args (the parameterless constructor when there are
    /// none).
    /// </summary>
    public class ViewModelFactory : IViewModelFactory
    {
        /// <summary>
        /// Taken from ToolbarViewModel, so lookups by name only find view models declared in that
        /// same namespace.
        /// </summary>
        private static readonly string ViewModelsNamespace = typeof(ToolbarViewModel).Namespace;

        public IViewModel Create(string componentName, ViewModelArgs args)
        {
            // Only this assembly is searched and the full name must match exactly, so
            // "SearchViewModel" resolves to that namespace plus ".SearchViewModel".
            var type = typeof(ViewModelFactory).Assembly.GetType(ViewModelsNamespace + "." + componentName);
            if (type == null || !typeof(IViewModel).IsAssignableFrom(type))
            {
                throw new NotSupportedException($"The view model {componentName} is not in this build.");
            }

            // With args, the type needs a public constructor that accepts the args' runtime type,
            // otherwise Activator throws MissingMethodException; with null, it needs a
            // parameterless one.
            return args == null
                ? (IViewModel)Activator.CreateInstance(type)
                : (IViewModel)Activator.CreateInstance(type, args);
        }

        public SearchViewModel CreateSearchViewModel()
        {
            return new SearchViewModel();
        }

        public ToolbarViewModel CreateToolbarViewModel()
        {
            return new ToolbarViewModel();
        }

        public ViewIntersectionToolbarViewModel CreateViewIntersectionToolbarViewModel()
        {
            return new ViewIntersectionToolbarViewModel();
        }

        public TaskListViewModel CreateTaskListViewModel()
        {
            return new TaskListViewModel();
        }

        public MessageSelectorViewModel CreateMessageSelectorViewModel()
        {
            return new MessageSelectorViewModel();
        }

        public LanternViewModel CreateLanternViewModel(IEnumerable<CarteTeteLampInfoObject> lamps)
        {
            return new LanternViewModel(lamps);
        }

        public DeviceSettingsControlViewModel CreateDeviceSettingsControlViewModel(List<Device> devices)
        {
            return new DeviceSettingsControlViewModel(devices);
        }

        public EditWzdxInfosControlViewModel CreateEditWzdxInfosControlViewModel(EditWzdxInfosArgs args)
        {
            return new EditWzdxInfosControlViewModel(args);
        }

        /// <summary>
        /// Releases what the view model holds (subscriptions, timers) when it is disposable.
        /// </summary>
        public void Destroy(IViewModel viewModel)
        {
            (viewModel as IDisposable)?.Dispose();
        }

        /// <summary>
        /// Like the IViewModel overload: a view model that is not disposable is left as it is.
        /// </summary>
        public void Destroy(IUserControlViewModel viewModel)
        {
            (viewModel as IDisposable)?.Dispose();
        }
    }
}

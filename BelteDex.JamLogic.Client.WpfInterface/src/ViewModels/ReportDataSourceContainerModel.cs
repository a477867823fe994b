/*
 * Lets the user pick a container type by its assembly-qualified name, builds a PropertyListModel
 * for that type, and copies the chosen property path into the ReportDataSourceContainer held in
 * Data. The path goes to PropertyName or to SortPropertyName, depending on which command runs. The
 * constructor wires the type subscription first and sets the default ContainerBase type last, so
 * the default is observed and a property list is built.
 */
using ReactiveUI;
using System;
using System.Reactive;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class ReportDataSourceContainerModel : ReportDataSourceModel
    {
        private PropertyListModel _containerPropertyList;
        private string _selectedContainerType;

        public ReportDataSourceContainerModel()
        {
            Data = new ReportDataSourceContainer();

            RxHelpers.SubscribeEx(this.WhenAnyValue(t => t.SelectedContainerType), (t) =>
            {
                if (string.IsNullOrEmpty(t)) return;

                // Type.GetType returns null for a name it cannot resolve, so an unknown type
                // leaves the previous property list in place.
                Type type = Type.GetType(t);

                if (type == null) return;

                ContainerPropertyList = new PropertyListModel(type);
            });

            // Both commands read the same property list, and neither writes anything while no list
            // has been built.
            ApplyProperty = ReactiveCommand.Create(() =>
            {
                if (ContainerPropertyList != null)
                    ((ReportDataSourceContainer)Data).PropertyName = ContainerPropertyList.CreateString();
            });

            ApplySortProperty = ReactiveCommand.Create(() =>
            {
                if (ContainerPropertyList != null)
                    ((ReportDataSourceContainer)Data).SortPropertyName = ContainerPropertyList.CreateString();
            });

            SelectedContainerType = typeof(ContainerBase).AssemblyQualifiedName;
        }

        public PropertyListModel ContainerPropertyList
        {
            get { return _containerPropertyList; }
            set { this.RaiseAndSetIfChanged(ref _containerPropertyList, value); }
        }

        public string SelectedContainerType
        {
            get { return _selectedContainerType; }
            set { this.RaiseAndSetIfChanged(ref _selectedContainerType, value); }
        }

        public ReactiveCommand<Unit, Unit> ApplyProperty { get; private set; }
        public ReactiveCommand<Unit, Unit> ApplySortProperty { get; private set; }
    }
}

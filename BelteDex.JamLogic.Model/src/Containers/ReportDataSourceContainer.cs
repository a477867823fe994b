/*
 * Describes a report data source that reads a named property of a container, together with a sort
 * property name and a list of filters keyed by name. The constructor fixes Type to
 * ContainerProperty. Each setter returns early on an unchanged value, so RaisePropertyChanged runs
 * only on a real change.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.Containers;

[Serializable]
[ProtoContract]
public class ReportDataSourceContainer : ReportDataSource
{
    public ReportDataSourceContainer()
    {
        Type = ReportDataSourceType.ContainerProperty;
    }

    private string _propertyName = string.Empty;
    [ProtoMember(1)]
    public string PropertyName
    {
        get => _propertyName;
        set
        {
            if (_propertyName == value)
                return;

            _propertyName = value;
            this.RaisePropertyChanged();
        }
    }

    private string _sortPropertyName = string.Empty;
    [ProtoMember(2)]
    public string SortPropertyName
    {
        get => _sortPropertyName;
        set
        {
            if (_sortPropertyName == value)
                return;

            _sortPropertyName = value;
            this.RaisePropertyChanged();
        }
    }

    /// <summary>
    /// The setter compares lists by reference. Assigning a new list raises a change even when its
    /// contents are equal, while adding to the existing list raises nothing.
    /// </summary>
    private List<Pair<string, ReportFilter>> _filters = new List<Pair<string, ReportFilter>>();
    [ProtoMember(3, OverwriteList = true)]
    public List<Pair<string, ReportFilter>> Filters
    {
        get => _filters;
        set
        {
            if (_filters == value)
                return;
            _filters = value;
            this.RaisePropertyChanged();
        }
    }
}

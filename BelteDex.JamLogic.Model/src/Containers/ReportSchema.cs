/*
 * Holds a saved report definition: file type, title, time zone and culture settings, title and
 * data columns, container and date filters, and layout flags. Members tagged with ProtoMember make
 * up the protobuf form. SerializedData exposes the whole object as type-annotated JSON and can
 * load such JSON back onto the same instance. Before loading, every $type name in the JSON is
 * resolved and checked against an allow list, and any name outside it stops the load. Every setter
 * returns early on an unchanged value and otherwise calls RaisePropertyChangedAndMarkDirty.
 */
using System;
using System.Linq;
using ProtoBuf;
using BelteDex.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Extensions;
using BelteDex.JamLogic.Model.Helpers;
using System.Collections.Generic;

namespace BelteDex.JamLogic.Model.Containers;

[Serializable]
[ProtoContract]
public class ReportSchema : FileContainer
{
    public ReportSchema()
    {
    }

    #region Overrides of ContainerBase

    /// <summary>
    /// Not serialized; the value is fixed and does not depend on stored data.
    /// </summary>
    [ProtoIgnore]
    public override ContainerType Type => ContainerType.ReportSchema;

    #endregion

    private ReportFileType _fileType;
    /// <summary>
    /// Tags 1 to 16 identify fields in stored protobuf data, so renumbering or reusing one misreads
    /// data already saved.
    /// </summary>
    [ProtoMember(1)]
    public ReportFileType FileType
    {
        get => _fileType;
        set
        {
            if (_fileType == value)
            {
                return;
            }
            _fileType = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    private string _title = string.Empty;
    [ProtoMember(2)]
    public string Title
    {
        get => _title;
        set
        {
            if (_title == value)
                return;
            _title = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    private string _timezone = string.Empty;
    [ProtoMember(3)]
    public string TimeZone
    {
        get => _timezone;
        set
        {
            if (_timezone == value)
                return;
            _timezone = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    /// <summary>
    /// List setters compare by reference, so only assigning a different list object raises a
    /// change, not adding or removing items in place. OverwriteList makes deserialization replace
    /// the list instead of appending to the initial empty one.
    /// </summary>
    private List<ReportTitleColumn> _titleColumns = new List<ReportTitleColumn>();
    [ProtoMember(4, OverwriteList = true)]
    public List<ReportTitleColumn> TitleColumns
    {
        get => _titleColumns;
        set
        {
            if (_titleColumns == value)
                return;
            _titleColumns = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    private List<ReportDataColumn> _dataColumns = new List<ReportDataColumn>();
    [ProtoMember(5, OverwriteList = true)]
    public List<ReportDataColumn> DataColumns
    {
        get => _dataColumns;
        set
        {
            if (_dataColumns == value)
                return;
            _dataColumns = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    private ReportContainerFilterType _schemaContainerFilter;
    [ProtoMember(6)]
    public ReportContainerFilterType ContainerFilterType
    {
        get => _schemaContainerFilter;
        set
        {
            if (_schemaContainerFilter == value)
            {
                return;
            }
            _schemaContainerFilter = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    private List<int> _filterIds = new List<int>();
    [ProtoMember(7, OverwriteList = true)]
    public List<int> FilterIds
    {
        get => _filterIds;
        set
        {
            if (_filterIds == value)
            {
                return;
            }
            _filterIds = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    /// <summary>
    /// Has no ProtoMember tag of its own and reaches protobuf through ContainerTypeFilterWire, so
    /// its setter also notifies for that property name.
    /// </summary>
    private ContainerType _schemaContainerTypeFilter;
    public ContainerType ContainerTypeFilter
    {
        get => _schemaContainerTypeFilter;
        set
        {
            if (_schemaContainerTypeFilter == value)
            {
                return;
            }
            _schemaContainerTypeFilter = value;
            this.RaisePropertyChangedAndMarkDirty(nameof(ContainerTypeFilterWire));
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    /// <summary>
    /// Private bridge that stores ContainerTypeFilter as a long under tag 8. The cast does not
    /// check the value, so a stored number with no named ContainerType member is kept as that raw
    /// value. Setting it goes through ContainerTypeFilter, so both names are notified.
    /// </summary>
    [ProtoMember(8)]
    private long ContainerTypeFilterWire
    {
        get => (long)ContainerTypeFilter;
        set
        {
            if (ContainerTypeFilterWire == value)
            {
                return;
            }

            ContainerTypeFilter = (ContainerType)value;
            this.RaisePropertyChangedAndMarkDirty(nameof(ContainerTypeFilterWire));
        }
    }

    /// <summary>
    /// Defaults to a fixed wide span flagged as local time, so a new schema starts with a non-null
    /// filter and a defined range.
    /// </summary>
    private ReportDateFilter _dateFilter = new ReportDateFilter { Start = new DateTime(1970, 1, 1), End = new DateTime(2100, 1, 1), IsLocalTime = true };
    [ProtoMember(9)]
    public ReportDateFilter DateFilter
    {
        get => _dateFilter;
        set
        {
            // The static Equals treats two nulls as equal and does not throw when either side is
            // null.
            if (Equals(_dateFilter, value))
            {
                return;
            }
            _dateFilter = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    private bool _removeEmptyLines = false;
    [ProtoMember(10)]
    public bool RemoveEmptyLines
    {
        get => _removeEmptyLines;
        set
        {
            if (_removeEmptyLines == value)
            {
                return;
            }
            _removeEmptyLines = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    private bool _inverseRowsColumns = false;
    [ProtoMember(11)]
    public bool InverseRowColumns
    {
        get => _inverseRowsColumns;
        set
        {
            if (_inverseRowsColumns == value)
            {
                return;
            }
            _inverseRowsColumns = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    private bool _cropStart = false;
    [ProtoMember(12)]
    public bool CropStartDateOfLastLogs
    {
        get => _cropStart;
        set
        {
            if (_cropStart == value)
                return;
            _cropStart = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    private ReportTimeZone _reportTimeZone;
    [ProtoMember(13)]
    public ReportTimeZone TimeZoneMode
    {
        get => _reportTimeZone;
        set
        {
            if (_reportTimeZone == value)
                return;

            _reportTimeZone = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    private ReportCulture _reportCulture;
    [ProtoMember(14)]
    public ReportCulture CultureMode
    {
        get => _reportCulture;
        set
        {
            if (_reportCulture == value)
                return;

            _reportCulture = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    /// <summary>
    /// Starts as null, unlike the other strings, which start empty; the static string.Equals
    /// compares ordinally and accepts null on either side.
    /// </summary>
    private string _culture;
    [ProtoMember(15)]
    public string Culture
    {
        get => _culture;
        set
        {
            if (string.Equals(_culture, value))
                return;

            _culture = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    private List<string> _filterOrgNames = new List<string>();
    [ProtoMember(16, OverwriteList = true)]
    public List<string> FilterOrgNames
    {
        get => _filterOrgNames;
        set
        {
            if (_filterOrgNames == value)
                return;
            _filterOrgNames = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    #region User Values
    /// <summary>
    /// Has no ProtoMember tag, so the protobuf form does not carry it.
    /// </summary>
    private int _savedByUserId;
    public int SavedByUserId
    {
        get => _savedByUserId;
        set
        {
            if (_savedByUserId == value)
                return;
            _savedByUserId = value;
            this.RaisePropertyChangedAndMarkDirty();
        }
    }
    #endregion

    /// <summary>
    /// JsonIgnore keeps serialization from recursing into this property. The getter writes the
    /// whole object as indented JSON with $type entries on objects and collections, passing through
    /// EverythingButBaseJsonConverter.
    /// </summary>
    [JsonIgnore]
    [ProtoIgnore]
    public string SerializedData
    {
        get => JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.All,
            Converters = new List<JsonConverter>
            {
                new EverythingButBaseJsonConverter()
            }
        });
        set
        {
            // Serializes the current object again to compare, so identical text leaves the object
            // untouched and raises nothing.
            if (SerializedData == value)
                return;
            // Runs before PopulateObject, so an unsupported type name throws before any member of
            // this object changes.
            EnsureSupportedTypeNames(value);
            // Replace rebuilds nested objects and lists from the JSON rather than merging into or
            // appending to the current ones; members absent from the JSON keep their current
            // values.
            JsonConvert.PopulateObject(value, this, new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All,
                ObjectCreationHandling = ObjectCreationHandling.Replace
            });
            this.RaisePropertyChangedAndMarkDirty();
        }
    }

    /// <summary>
    /// Walks every $type property anywhere in the JSON. It throws JsonSerializationException when
    /// the value is not a string, names no type that Type.GetType can load, or names a type that
    /// IsSupportedType rejects. A root that is neither object nor array, such as a bare number,
    /// returns without any check.
    /// </summary>
    private static void EnsureSupportedTypeNames(string json)
    {
        if (JToken.Parse(json) is not JContainer root)
            return;

        foreach (var property in root.DescendantsAndSelf().OfType<JProperty>().Where(p => p.Name == "$type"))
        {
            var typeName = property.Value.Type == JTokenType.String ? (string?)property.Value : null;
            var type = typeName == null ? null : System.Type.GetType(typeName, false);
            if (type == null || !IsSupportedType(type))
                throw new JsonSerializationException($"Type '{typeName}' is not supported in report schema data.");
        }
    }

    /// <summary>
    /// An array is judged by its element type, and a closed generic by each type argument and then
    /// by its open definition. For example, List&lt;ReportDataColumn&gt; passes: the argument comes
    /// from this assembly, and List&lt;&gt; sits in its own namespace within the core library.
    /// System.Object is rejected: it is in the core library but is not a value type, not string,
    /// and in another namespace.
    /// </summary>
    private static bool IsSupportedType(Type type)
    {
        if (type.IsArray)
            return IsSupportedType(type.GetElementType()!);

        if (type.IsGenericType && !type.IsGenericTypeDefinition)
        {
            if (type.GetGenericArguments().Any(argument => !IsSupportedType(argument)))
                return false;
            type = type.GetGenericTypeDefinition();
        }

        var assembly = type.Assembly;
        if (assembly == typeof(ReportSchema).Assembly || assembly == typeof(Pair<,>).Assembly)
            return true;

        return assembly == typeof(object).Assembly
               && (type.IsValueType || type == typeof(string) || type.Namespace == typeof(List<>).Namespace);
    }
}

/*
 * Models a workflow template as a FileContainer whose variables describe typed parameters.
 * Parameter lazily builds a dictionary from variable name to initial value, using ConvertType in
 * initialize mode, and caches it until the variable list is replaced through its setter.
 * ConvertType and GetType turn a value and a type name into a typed object, with a handful of
 * names mapped to int or string. PythonWorkflowTemplate is a protobuf subtype under tag 10011.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Containers
{
    using System;
    using System.Collections.Generic;
    using BelteDex.JamLogic.Model.ETC;
    using System.Security.Cryptography;
    using System.Linq;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(10011, typeof(PythonWorkflowTemplate))]
    public class WorkflowTemplate : FileContainer
    {
        /// <summary>
        /// The cache is private, so protobuf-net's AllPublic mode skips it, and Parameter itself is
        /// ignored, so it is rebuilt after loading. Only the WorkflowTemplateVariable setter clears
        /// it, so in-place changes to the list show up only after a new list is assigned. Duplicate
        /// variable names make ToDictionary throw ArgumentException.
        /// </summary>
        private IDictionary<string, object > _parameter;
        [ProtoIgnore]
        public IDictionary<string, object > Parameter => _parameter ??= WorkflowTemplateVariable.ToDictionary(T => T.Name, T => ConvertType(string.Empty, T.Type, true));

        /// <summary>
        /// Converts without initializing, turning the value into the named type; for example ("42",
        /// "Vms") gives int 42.
        /// </summary>
        public static object ConvertType(object value, string type)
        {
            return ConvertType(value, type, false);
        }

        /// <summary>
        /// With initialize set, every non-Uri type gets 0 converted to it, or its default value when 0
        /// cannot be converted or the type name is unknown; for example a "Vms"
        /// variable gets int 0 and a "MailingList" variable gets "0". A null value always returns
        /// null, even when initializing.
        /// </summary>
        public static object ConvertType(object value, string type, bool initialize)
        {
            if (value == null)
            {
                return null;
            }

            if (type == typeof(Uri).FullName)
            {
                // In initialize mode a Uri starts as null. Otherwise the value's text is parsed,
                // and text that is not a valid absolute URI makes the Uri constructor throw
                // UriFormatException.
                return initialize ? null : new Uri(value.ToString() ?? string.Empty);
            }

            if (initialize)
            {
                var initType = GetType(type);
                if (initType == null)
                {
                    return null;
                }

                try
                {
                    return Convert.ChangeType(0, initType);
                }
                catch (InvalidCastException)
                {
                    // This branch is reached for types that 0 cannot become. For example,
                    // "System.DateTime" gives default(DateTime), while a reference type gives
                    // null.
                    return initType.IsValueType ? Activator.CreateInstance(initType) : null;
                }
            }

            // If GetType cannot resolve the name it returns null, and Convert.ChangeType then
            // throws ArgumentNullException. A value that cannot be converted also throws; for
            // example "abc" to int gives FormatException.
            return Convert.ChangeType(value, GetType(type));
        }

        /// <summary>
        /// The listed names map to int or string. Any other name goes to Type.GetType, which
        /// returns null when the type is not found and needs an assembly-qualified name for types
        /// outside the core library and this assembly.
        /// </summary>
        public static Type GetType(string type)
        {
            switch (type)
            {
                case "Device":
                case "Radar":
                case "Vms":
                case "Route":
                case "Message":
                case "FolderAQW":
                case "Har": return typeof(int);
                case "MailingList":
                case "HarAudio": return typeof(string);
                default: return System.Type.GetType(type);
            }
        }
        
        private IList<WorkflowTemplateVariable> _workflowTemplateVariable = new List<WorkflowTemplateVariable>();

        public IList<WorkflowTemplateVariable> WorkflowTemplateVariable
        {
            get => _workflowTemplateVariable;
            set
            { 
                // Assigning the same list again returns early and keeps the cache. A different
                // list clears the cache and raises notifications for both Parameter and
                // WorkflowTemplateVariable.
                if (Equals(_workflowTemplateVariable, value))
                    return;
                _workflowTemplateVariable = value;
                _parameter = null;
                OnPropertyChanged(ModelProperty.Parameter);
                OnPropertyChanged(ModelProperty.WorkflowTemplateVariable);
            } 
        }

        #region Ctor

        public WorkflowTemplate()
        {
        }

        #endregion

        #region Properties


        private string _flowcharts;

        public string Flowcharts
        {
            get => _flowcharts;
            set => SetProperty(ref _flowcharts, value, ModelProperty.Flowcharts);
        }

        [ProtoIgnore]
        public override ContainerType Type => ContainerType.WorkflowTemplate;

        #endregion

        public override List<KeyValuePair<object, object>> GetManyRelations(IDatabaseEntity newVal)
        {
            var ret = base.GetManyRelations(newVal);
            if (newVal is WorkflowTemplate other)
                ret.Add(new KeyValuePair<object, object>(WorkflowTemplateVariable, other.WorkflowTemplateVariable));

            return ret;
        }
    }
}

/*
 * Models a workflow as a FileContainer with run state, last error, periodicity, activity flags,
 * variables, a link to its template and the time of its last status update. Properties store
 * through the inherited SetProperty with their ModelProperty keys. PythonWorkflow is included as a
 * protobuf subtype under tag 10010, and GetManyRelations adds the variable list to the base pairs
 * of related collections.
 */
using System;
using System.Collections.Generic;
using BelteDex.JamLogic.Model.Constants;
using Newtonsoft.Json;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    using System;
    using System.Collections.Generic;
    using BelteDex.JamLogic.Model.ETC;
    using Constants;

    /// <summary>
    /// Because ImplicitFields.AllPublic numbers public members in name order, adding or renaming
    /// one can renumber the others, and tag 10010 must stay unique among them.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(10010, typeof(PythonWorkflow))]
    public class Workflow: FileContainer
    {
        private WorkflowState _state;
        public WorkflowState State
        {
            get => _state;
            set 
            { 
                SetProperty(ref _state, value, ModelProperty.State);
            }
        }

        private string _lastError;

        public string LastError
        {
            get => _lastError;
            set => SetProperty(ref _lastError, value, ModelProperty.LastError);
        }


        private int _periodicity;

        public int Periodicity
        {
            get => _periodicity;
            set => SetProperty(ref _periodicity, value, ModelProperty.Periodicity);
        }

        private bool _isActive;

        public bool IsActive
        {
            get => _isActive;
            set => SetProperty(ref _isActive, value, ModelProperty.IsActive);
        }

        private bool _createWorkzone;

        public bool CreateWorkzone
        {
            get => _createWorkzone;
            set => SetProperty(ref _createWorkzone, value, ModelProperty.CreateWorkzone);
        }


        /// <summary>
        /// The variable list starts empty rather than null. Adding items in place does not go
        /// through the setter, so SetProperty and its ModelProperty.WorkflowVariable key are not
        /// involved.
        /// </summary>
        private IList<WorkflowVariable> _workflowVariable = new List<WorkflowVariable>();

        public IList<WorkflowVariable> WorkflowVariable
        {
            get => _workflowVariable;
            set => SetProperty(ref _workflowVariable, value, ModelProperty.WorkflowVariable);
        }

        /// <summary>
        /// This is nullable, so a workflow can exist with no template id.
        /// </summary>
        private System.Nullable<int> _workflowTemplateId;

        public System.Nullable<int> WorkflowTemplateId
        {
            get => _workflowTemplateId;
            set => SetProperty(ref _workflowTemplateId, value, ModelProperty.WorkflowTemplateId);
        }

        private string _workflowTemplateFileName;

        public string WorkflowTemplateFileName
        {
            get => _workflowTemplateFileName;
            set => SetProperty(ref _workflowTemplateFileName, value, ModelProperty.WorkflowTemplateFileName);
        }

        /// <summary>
        /// DateTime.MinValue equals the default for DateTime, so a workflow that has never been
        /// updated compares earlier than any real time.
        /// </summary>
        private DateTime _lastStatusUpdate = DateTime.MinValue;

        public DateTime LastStatusUpdate
        {
            get => _lastStatusUpdate;
            set => SetProperty(ref _lastStatusUpdate, value, ModelProperty.LastStatusUpdate);
        }

        #region Ctor

        public Workflow()
        {
        }

        #endregion

        [ProtoIgnore]
        public override ContainerType Type => ContainerType.Workflow;



        /// <summary>
        /// Returns the base pairs plus one (current list, new list) pair for WorkflowVariable when
        /// newVal is a Workflow; otherwise it returns the base pairs alone. The pair holds the list
        /// objects themselves.
        /// </summary>
        public override List<KeyValuePair<object, object>> GetManyRelations(IDatabaseEntity newVal)
        {
            var ret = base.GetManyRelations(newVal);
            if (newVal is Workflow other)
                ret.Add(new KeyValuePair<object, object>(WorkflowVariable, other.WorkflowVariable));

            return ret;
        }
    }
}

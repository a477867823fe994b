/*
 * Models a work zone as a sealed RouteDevice with a worker count, a nullable SlowOut value and a
 * deletion date. Most public members get implicit protobuf numbers, while DeletedDate has the
 * explicit number 100.
 */
using System;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Containers
{
    using System;
    using JamLogic.Model.MapCoordinate;
    using JamLogic.Model.Utility;
    using ProtoBuf;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class WorkzoneDevice : RouteDevice
    {
        /// <summary>
        /// The uint type keeps the worker count from going negative.
        /// </summary>
        private uint _workerCount;

        public uint WorkerCount
        {
            get => _workerCount;
            set => SetProperty(ref _workerCount, value, ModelProperty.WorkerCount);
        }

        private System.Nullable<int> _slowOut;

        public System.Nullable<int> SlowOut
        {
            get => _slowOut;
            set => SetProperty(ref _slowOut, value, ModelProperty.SlowOut);
        }

        /// <summary>
        /// When the work zone was deleted; null while it exists. Deleted work zones are kept for
        /// their history.
        /// </summary>
        [ProtoMember(100)]
        public DateTime? DeletedDate { get; set; }

        /// <summary>
        /// Type reports ContainerType.Workzone and is not serialized.
        /// </summary>
        [ProtoIgnore]
        public override ContainerType Type => ContainerType.Workzone;
    }
}

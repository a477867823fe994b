/*
 * Pairs one Interval with a list of device ids for SetLogInterval.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SetLogIntervalRequest
    {
        /// <summary>
        /// Private, so not serialized itself; it starts as an empty list, but the public setter
        /// accepts null.
        /// </summary>
        private List<int> _deviceIds = new List<int>();
        public List<int> DeviceIds
        {
            get { return _deviceIds; }
            set { _deviceIds = value; }
        }
        public TimeSpan Interval { get; set; }
    }
}

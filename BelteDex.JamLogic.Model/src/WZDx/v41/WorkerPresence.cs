/*
 * Reports whether workers are present in a work zone. Optionally it also records how presence is
 * defined, how it was detected, when it was last confirmed and with what confidence.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using BelteDex.JamLogic.Model.WZDx.Enum;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
 
  [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]

    public class WorkerPresence
    {
        /// <summary>
        /// Required flag: being non-nullable, it is always written and reads false when unset. The
        /// optional members below are dropped when null.
        /// </summary>
        [JsonProperty(PropertyName = "are_workers_present")]
        public bool AreWorkersPresent { get; set; }

        [JsonProperty(PropertyName = "definition", NullValueHandling = NullValueHandling.Ignore)]
        public List<WorkerPresenceDefinition> Definition { get; set; }

        [JsonProperty(PropertyName = "method", NullValueHandling = NullValueHandling.Ignore)]
        public WorkerPresenceMethod? Method { get; set; }

        [JsonProperty(PropertyName = "worker_presence_last_confirmed_date", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? WorkerPresenceLastConfirmedDate { get; set; }

        [JsonProperty(PropertyName = "confidence", NullValueHandling = NullValueHandling.Ignore)]
        public WorkerPresenceConfidence? Confidence { get; set; }
    }
}

/*
 * Groups road event ids by how they relate to the current event: first, next, parents and
 * children. Each list is optional and dropped from JSON when null, but an empty list is still
 * written as [].
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
  [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Relationship
    {
        [JsonProperty(PropertyName = "first", NullValueHandling = NullValueHandling.Ignore)]
        public List<String> First { get; set; }

        [JsonProperty(PropertyName = "next", NullValueHandling = NullValueHandling.Ignore)]
        public List<String> Next { get; set; }

        [JsonProperty(PropertyName = "parents", NullValueHandling = NullValueHandling.Ignore)]
        public List<String> Parents { get; set; }

        [JsonProperty(PropertyName = "children", NullValueHandling = NullValueHandling.Ignore)]
        public List<String> Children { get; set; }
    }
}

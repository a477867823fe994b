/*
 * Request to publish a BrinoDex feed for one project and organization, skipping the listed device
 * ids. The Post, PostUrl and ApiKey members go on the wire like every other public member.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class PublishBrinoDexFeedTaskParam : TaskParam
    {
        public PublishBrinoDexFeedTaskParam()
        {
            TaskType = TaskType.PublishBrinoDexFeed;
        }

        public int BrinoDexProjectNumber { get; set; }
        public string BrinoDexProjectName { get; set; }
        public int OrganizationId { get; set; }
        /// <summary>
        /// protobuf-net writes no entries for an empty list, so an empty list reads back as null
        /// after a round trip.
        /// </summary>
        public List<int> IgnoredDeviceIds { get; set; }

        public bool Post { get; set; }
        public string PostUrl { get; set; }
        public string ApiKey { get; set; }
    }
}

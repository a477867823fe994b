/*
 * Carries the filters and paging for an action-log query as a protobuf contract with fixed field
 * numbers 1 to 15. The filters cover enterprise, a start/end time range, optional schedule and
 * error flags, action, task and container id lists, and email, real-name and container-name text.
 * Nullable members let a filter be left unset.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;


namespace BelteDex.JamLogic.Model
{
	[Serializable(), ProtoContract]
	public class ActionLogsQuery
	{
		public ActionLogsQuery() { }

		[ProtoMember(1)]
		public int? EnterpriseId { get; set; }
		[ProtoMember(2)]
		public string EnterpriseName { get; set; }
		[ProtoMember(3)]
		public DateTime Start { get; set; }
		[ProtoMember(4)]
		public DateTime End { get; set; }
		[ProtoMember(5)]
		public int Step { get; set; }
		[ProtoMember(6)]
		public int Page { get; set; }
		[ProtoMember(7)]
		public bool? ScheduleFilter { get; set; }
		[ProtoMember(8)]
		public bool? ErrorsFilter { get; set; }
		[ProtoMember(9)]
		public IEnumerable<int> ActionType { get; set; }
		[ProtoMember(10)]
		public IEnumerable<int> TaskType { get; set; }
		[ProtoMember(11)]
		public string ContainsEmail { get; set; }
		[ProtoMember(12)]
		public string ContainsRealName { get; set; }
		/// <summary>
		/// ContainerType has no field number of its own. It travels as field 13 through
		/// ContainerTypeWire, so an unset value stays null and a set enum value goes over the wire
		/// as its number cast to long.
		/// </summary>
		public Constants.ContainerType? ContainerType { get; set; }
		[ProtoMember(13)]
		private long? ContainerTypeWire
		{
			get => (long?)ContainerType;
			set => ContainerType = (Constants.ContainerType?)value;
		}
		[ProtoMember(14)]
		public IEnumerable<int> ContainerIds { get; set; }
		[ProtoMember(15)]
		public string ContainerName { get; set; }
	}
}

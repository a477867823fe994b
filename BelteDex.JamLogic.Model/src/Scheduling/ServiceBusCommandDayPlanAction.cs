/*
 * Describes a scheduled action naming an endpoint, a command and its JSON payload, raising change
 * notifications when any of them changes. SerializedData reads the whole object as indented JSON
 * and, when set, fills this object from such text.
 */
using System;
using ProtoBuf;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.Scheduling;

/// <summary>
/// Public properties are serialized implicitly; SerializedData is excluded by ProtoIgnore.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[Serializable]
public class ServiceBusCommandDayPlanAction : DayPlanAction
{
	public ServiceBusCommandDayPlanAction() { }

	private string m_EndpointName;
	public string EndpointName
	{
		get => m_EndpointName;
		set
		{
			if (string.Equals(m_EndpointName, value, StringComparison.Ordinal))
				return;

			m_EndpointName = value;
			NotifyPropertyChanged(nameof(EndpointName));
		}
	}

	private string m_CommandName;
	public string CommandName
	{
		get => m_CommandName;
		set
		{
			if (string.Equals(m_CommandName, value, StringComparison.Ordinal))
				return;

			m_CommandName = value;
			NotifyPropertyChanged(nameof(CommandName));
		}
	}

	private string m_JsonCommandData;
	public string JsonCommandData
	{
		get => m_JsonCommandData;
		set
		{
			if (string.Equals(m_JsonCommandData, value, StringComparison.Ordinal))
				return;

			m_JsonCommandData = value;
			NotifyPropertyChanged(nameof(JsonCommandData));
		}
	}

	[ProtoIgnore]
	[Newtonsoft.Json.JsonIgnore]
	public string SerializedData
	{
		get => Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new EverythingButBaseJsonConverter());
		set
		{
			// Compared with freshly built indented text, so compact JSON with the same values
			// still repopulates.
			if (string.Equals(SerializedData, value, StringComparison.Ordinal))
				return;

			var _objToPopulate = new Newtonsoft.Json.JsonSerializerSettings() { ObjectCreationHandling = Newtonsoft.Json.ObjectCreationHandling.Replace };
			// Populating goes through the public setters, so each changed property notifies before
			// SerializedData does.
			Newtonsoft.Json.JsonConvert.PopulateObject(value, this, _objToPopulate);

			NotifyPropertyChanged(nameof(SerializedData));
		}
	}
}

/*
 * Describes a PTSS communication device that owns a traffic-light intersections object and tells
 * controller kinds apart by the Model strings of its modules.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using BelteDex.JamLogic.Model.TrafficLight;

#endregion

namespace BelteDex.JamLogic.Model.Containers;

[Serializable]
[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public sealed class PtssDevice : CommDevice
{
    #region Constructors

    [ProtoBuf.ProtoIgnore]
    public override Constants.ContainerType Type => Constants.ContainerType.Ptss;

    #endregion

    #region Methods

    /// <summary>
    /// True when any module's Model is exactly "TMG TL", compared ordinally, and an empty sequence
    /// gives false. This check and IsB4Controller are independent, so one module list can match
    /// both.
    /// </summary>
    public static bool IsTmgController(IEnumerable<Module> modules) => modules.Any(m => m.Model == "TMG TL");

    public static bool IsB4Controller(IEnumerable<Module> modules) => modules.Any(m => m.Model == "TTLS");

    /// <summary>
    /// Works on an array snapshot of the Module member taken at call time.
    /// </summary>
    public bool IsTmgController() => IsTmgController(Module.ToArray());

    public bool IsB4Controller() => IsB4Controller(Module.ToArray());

    #endregion

    private TrafficLightIntersections m_trafficLightIntersections;

    public TrafficLightIntersections TrafficLightIntersections
    {
        get => m_trafficLightIntersections;
        set
        {
            if (Equals(m_trafficLightIntersections, value))
            {
                return;
            }
            m_trafficLightIntersections = value;
            NotifyChanges(Notification.TrafficLightIntersections);
        }
    }

    public override List<KeyValuePair<IDatabaseEntity, IDatabaseEntity>> GetOneRelations(IDatabaseEntity newVal)
    {
        var relations = base.GetOneRelations(newVal);
        // Adds the pair (current intersections, incoming intersections) only when newVal is a
        // PtssDevice. For null or any other type, the base list is returned unchanged, and either
        // side of the pair may be null.
        if (newVal is PtssDevice dev)
        {
            relations.Add(new KeyValuePair<IDatabaseEntity, IDatabaseEntity>(TrafficLightIntersections, dev.TrafficLightIntersections));
        }
        return relations;
    }
}

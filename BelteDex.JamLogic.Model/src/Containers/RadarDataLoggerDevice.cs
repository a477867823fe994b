/*
 * Models a radar data logger that carries its own radar setup parameters and registers RtmsDevice
 * as a protobuf subtype under tag 2016, a number that must stay stable for stored data to load.
 */
#region Usings

using System;

#endregion

namespace BelteDex.JamLogic.Model.Containers;

[Serializable]
[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
[ProtoBuf.ProtoInclude(2016, typeof(RtmsDevice))]
public class RadarDataLoggerDevice : RadarDevice
{
    #region Constructors

    public RadarDataLoggerDevice()
    {
    }

    [ProtoBuf.ProtoIgnore]
    public override Constants.ContainerType Type => Constants.ContainerType.RadarDataLogger;

    public RadarDataLoggerDevice(CommDevice source)
        : base(source)
    {
    }

    #endregion

    #region Properties

    [System.ComponentModel.Browsable(false)]
    public RadarSetupParameters RadarSetupParameters
    {
        get => m_radarSetupParameters;

        set
        {
            // The static Equals handles null on either side and otherwise uses
            // RadarSetupParameters' own Equals, so an equal but distinct object raises nothing.
            if (Equals(m_radarSetupParameters, value))
            {
                return;
            }
            m_radarSetupParameters = value;
            NotifyChanges(Notification.RadarSetupParameters);
        }
    }

    #endregion

    #region Fields

    private RadarSetupParameters m_radarSetupParameters;

    #endregion
}

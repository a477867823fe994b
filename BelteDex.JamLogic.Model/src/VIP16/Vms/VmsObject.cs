/*
 * Converts VIP16 sign-controller messages between big-endian binary frames and change-notifying
 * model objects, with one nested class per request or reply. Each class implements
 * IVip16Serializable to write a request body to a BinaryWriter, IVip16Deserializable to fill its
 * properties from a reply read from a BinaryReader, or both. A class that implements both keeps
 * its request parameters and its decoded reply on the same instance. Request parameters sit in
 * readonly fields set by constructors, while reply values go through property setters that raise
 * PropertyChanged only when the value differs. GetStatus decodes the largest reply, a versioned
 * status frame, and reuses GetGps to turn raw coordinates into a GpsPosition.
 */
namespace BelteDex.JamLogic.Model.VIP16.Vms
{
  using System;
  using Newtonsoft.Json;
  using System.Text;
  using System.ComponentModel;
  using System.IO;
  using System.Runtime.CompilerServices;
  using ProtoBuf;
  using System.Net;
  using Utilities;
  using BelteDex.Utilities;

  using BelteDex.JamLogic.Model.Extensions;
  using BelteDex.JamLogic.Model.Constants;
  using BelteDex.JamLogic.Model.Containers;

  /// <summary>
  /// ImplicitFields.AllFields makes protobuf-net include every field, private backing fields
  /// included, rather than the public properties, so each nested class's stored state is its set of
  /// backing fields.
  /// </summary>
  [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
  public class VmsObject
  {
    /// <summary>
    /// Decodes the status reply. Fields are read strictly in wire order, so adding or reordering a
    /// read shifts every field after it, and the leading schema byte decides how many optional
    /// trailing sections follow.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class GetStatus : INotifyPropertyChanged, IVip16Deserializable
    {
      /// <summary>
      /// Highest schema byte that Deserialize accepts. The sections for schema 1, 2 and 3 are
      /// appended in that order, so a schema 0 reply ends after the three power pairs.
      /// </summary>
      private const int MaxSupportedVersion = 3;

      private VmsStatus _status;

      /// <summary>
      /// Notification fires only when the whole VmsStatus reference is replaced. The many
      /// sub-property writes in Deserialize change that object without raising this class's
      /// PropertyChanged.
      /// </summary>
      public VmsStatus Status
      {
        get => _status;
        set
        {
          if (Equals(_status, value)) return;
          _status = value;
          OnPropertyChanged(nameof(Status));
        }
      }

      private ushort _currentMessageCrc;

      public ushort CurrentMessageCrc
      {
        get => _currentMessageCrc;
        set
        {
          if (_currentMessageCrc == value) return;
          _currentMessageCrc = value;
          OnPropertyChanged();
        }
      }

      private byte[] _dmsActivateMessage;

      public byte[] DmsActivateMessage
      {
        get => _dmsActivateMessage;
        set
        {
          // On arrays Equals compares references, so assigning a new array with identical content
          // still raises PropertyChanged. MsgTableSource behaves the same way.
          if (Equals(_dmsActivateMessage, value)) return;
          _dmsActivateMessage = value;
          OnPropertyChanged();
        }
      }

      private byte _activateMsgError;

      public byte ActivateMsgError
      {
        get => _activateMsgError;
        set
        {
          if (_activateMsgError == value) return;
          _activateMsgError = value;
          OnPropertyChanged();
        }
      }

      private byte[] _msgTableSource;

      public byte[] MsgTableSource
      {
        get => _msgTableSource;
        set
        {
          if (Equals(_msgTableSource, value)) return;
          _msgTableSource = value;
          OnPropertyChanged();
        }
      }

      /// <summary>
      /// Schema 0 layout: schema byte, 16-bit and 32-bit error words, activate error byte, source
      /// mode byte, 5 table-source bytes, 12 activate-message bytes, 16-bit CRC, 32-bit uptime,
      /// power source byte, then three voltage/current int32 pairs.
      /// </summary>
      public void Deserialize(BinaryReader r, float version)
      {
        // Values 0 to 3 are accepted. A higher value throws before any property is touched, so the
        // instance keeps its previous state.
        var schema = r.ReadByte();
        if (schema > MaxSupportedVersion)
        {
          throw new Exception($"Bad schema version {schema}, max supported version is {MaxSupportedVersion}");
        }

        // Status is replaced with a fresh VmsStatus before anything else is assigned, because
        // every later step writes into it.
        Status = new VmsStatus
        {
          ShortErrorStatus = (ShortErrorStatus)r.ReadUInt16BigEndian(),
          ControllerErrorStatus = (ControllerErrorStatus)r.ReadUInt32BigEndian()
        };

        ActivateMsgError = r.ReadByte();

        // This value can be overridden further down by byte 3 of the activate message.
        Status.MessageSourceMode = (DmsMsgSourceMode)r.ReadByte();

        // Byte 0 is the memory type and bytes 1 and 2 are the message number, high byte first. The
        // last two bytes stay only in MsgTableSource.
        MsgTableSource = r.ReadBytes(5);

        if (MsgTableSource != null)
        {
          Status.MessageType = (DmsMessageMemoryType)MsgTableSource[0];
          // Example: bytes 1 and 2 holding 0x01 and 0x2C give (1 << 8) | 44 = 300.
          int msgNum = MsgTableSource[1];
          msgNum <<= 8;
          msgNum |= MsgTableSource[2];
          Status.MessageNumber = msgNum;
        }

        // The 12 raw bytes are stored unchanged, and only byte 3 is inspected below.
        DmsActivateMessage = r.ReadBytes(12);
        CurrentMessageCrc = r.ReadUInt16BigEndian();
        Status.SysUpTime = r.ReadUInt32BigEndian();
        Status.PowerSource = (PowerSource)r.ReadByte();

        // The property pattern requires exactly 12 bytes. If ReadBytes stopped early at the end of
        // the stream, index 3 is never read.
        if (DmsActivateMessage is { Length: 12 })
        {
          // A value of 6 here replaces the source mode read from its own byte with
          // TimebasedScheduler.
          if (DmsActivateMessage[3] == 6)
          {
            Status.MessageSourceMode = DmsMsgSourceMode.TimebasedScheduler;
          }
        }

        // All three units start with null voltage and current, so a reading that is zero or
        // negative leaves no value instead of 0.
        Status.SignPower = new PowerUnit
        {
          Voltage = null,
          Current = null,
          Type = PowerTypeLogType.Battery
        };
        Status.SolarPower = new PowerUnit
        {
          Voltage = null,
          Current = null,
          Type = PowerTypeLogType.Solar
        };
        Status.LinePower = new PowerUnit
        {
          Voltage = null,
          Current = null,
          Type = PowerTypeLogType.Line
        };

        // These six int32 values are read with BinaryReader's little-endian ReadInt32, unlike the
        // big-endian helpers around them. They are in hundredths, so a raw 1250 becomes 12.5. The
        // pairs come in battery, solar, line order.
        var volt = r.ReadInt32() * 0.01f;
        var curr = r.ReadInt32() * 0.01f;
        if (volt > 0)
        {
          Status.SignPower.Voltage = volt;
        }
        // Current is kept only when voltage is also positive. A raw voltage of 0 with a current of
        // 300 leaves both values null.
        if (volt > 0 && curr > 0)
        {
          Status.SignPower.Current = curr;
        }

        volt = r.ReadInt32() * 0.01f;
        curr = r.ReadInt32() * 0.01f;
        if (volt > 0)
        {
          Status.SolarPower.Voltage = volt;
        }
        if (volt > 0 && curr > 0)
        {
          Status.SolarPower.Current = curr;
        }

        volt = r.ReadInt32() * 0.01f;
        curr = r.ReadInt32() * 0.01f;
        if (volt > 0)
        {
          Status.LinePower.Voltage = volt;
        }
        if (volt > 0 && curr > 0)
        {
          Status.LinePower.Current = curr;
        }

        // The three temperature units are reset to empty instances on each decode; this frame
        // carries no temperature readings.
        Status.TempMaxAmbient = new TemperatureUnit();

        Status.TempMaxCtrlCabinet = new TemperatureUnit();

        Status.TempMaxSignHousing = new TemperatureUnit();

        // Schema 1 adds 12 bytes: latitude, longitude and bearing, each a big-endian int32 in the
        // units GetGps.ToGpsPosition expects.
        if (schema >= 1)
        {
          var gps = new GetGps
          {
            Latitude = r.ReadInt32BigEndian(),
            Longitude = r.ReadInt32BigEndian(),
            Bearing = r.ReadInt32BigEndian()
          };
          // Null when ToGpsPosition rejects the coordinates as out of range or both zero.
          Status.GpsPosition = gps.ToGpsPosition();
          // Bearings of 0 and 361 are both stored as null; every other value, negatives included,
          // passes through unchanged.
          Status.Bearing = gps.Bearing == 361 || gps.Bearing == 0 ? null : gps.Bearing;
        }

        // Schema 2 adds one flag byte. Each reason that is set ORs its DeviceState flag into
        // AdditionalStateToAdd, so several reasons add up.
        if (schema >= 2)
        {
          var displayOffReason = (DisplayOffReason)r.ReadByte();

          if (displayOffReason.HasFlag(DisplayOffReason.DisplayError))
          {
            Status.AdditionalStateToAdd |= DeviceState.DisplayOff_DisplayError;
          }

          if (displayOffReason.HasFlag(DisplayOffReason.LowPower))
          {
            Status.AdditionalStateToAdd |= DeviceState.DisplayOff_LowPower;
          }

          if (displayOffReason.HasFlag(DisplayOffReason.CriticalTemperature))
          {
            Status.AdditionalStateToAdd |= DeviceState.DisplayOff_CriticalTemperature;
          }

          if (displayOffReason.HasFlag(DisplayOffReason.Io))
          {
            Status.AdditionalStateToAdd |= DeviceState.DisplayOff_Io;
          }

          if (displayOffReason.HasFlag(DisplayOffReason.SignPositionDown))
          {
            Status.AdditionalStateToAdd |= DeviceState.DisplayOff_SignPositionDown;
          }

          if (displayOffReason.HasFlag(DisplayOffReason.PixelErrorThreshold))
          {
            Status.AdditionalStateToAdd |= DeviceState.DisplayOff_PixelErrorThreshold;
          }

          // Two distinct reasons map onto the same DisplayOff_DisplaySwitch state, so the
          // resulting state cannot tell them apart.
          if (displayOffReason.HasFlag(DisplayOffReason.SignDisplaySwitch) ||
              displayOffReason.HasFlag(DisplayOffReason.RtaSignDisabled))
          {
            Status.AdditionalStateToAdd |= DeviceState.DisplayOff_DisplaySwitch;
          }
        }

        // Schema 3 adds the 16-bit Io word and a push byte of which only bit 0 counts: 0x03
        // enables push and 0x02 does not.
        if (schema >= 3)
        {
          Status.Io = r.ReadUInt16BigEndian();
          Status.PushStatus = new VmsPushParameters { Enable = (r.ReadByte() & 0x01) != 0 };
        }
      }

      /// <summary>
      /// The field: target puts NonSerialized on the generated delegate field, so [Serializable]
      /// formatting skips the subscribers.
      /// </summary>
      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// CallerMemberName supplies the calling property's name, so setters can call this with no
      /// argument. The Status setter passes nameof explicitly and gets the same result.
      /// </summary>
      protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
      {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Decodes the reply that names the current message. The script comes first, then the name,
    /// each as a big-endian 16-bit byte count followed by that many ASCII bytes.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class GetCurrentMessage : INotifyPropertyChanged, IVip16Deserializable
    {
      private string _script;

      public string Script
      {
        get => _script;
        set
        {
          // The comparison is ordinal, so any character difference, including case, raises
          // PropertyChanged, and changing from null to an empty string counts as a change.
          if (string.Equals(_script, value, StringComparison.Ordinal)) return;
          _script = value;
          OnPropertyChanged();
        }
      }

      private string _name;

      public string Name
      {
        get => _name;
        set
        {
          if (string.Equals(_name, value, StringComparison.Ordinal)) return;
          _name = value;
          OnPropertyChanged();
        }
      }

      public void Deserialize(BinaryReader r, float version)
      {
        var scriptLen = r.ReadUInt16BigEndian();
        // A length of 0 yields an empty string, not null.
        Script = Encoding.ASCII.GetString(r.ReadBytes(scriptLen));

        var msgNameLen = r.ReadUInt16BigEndian();
        Name = Encoding.ASCII.GetString(r.ReadBytes(msgNameLen));
      }

      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
      {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// The request carries a name, a script and an IP address, and the reply carries five status
    /// codes. The reply properties have private setters, so only Deserialize fills them.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class ActivateMessage : INotifyPropertyChanged, IVip16Deserializable, IVip16Serializable
    {
      private string _script;

      public string Script
      {
        get => _script;
        set
        {
          if (string.Equals(_script, value, StringComparison.Ordinal)) return;
          _script = value;
          OnPropertyChanged();
        }
      }

      private string _name;

      public string Name
      {
        get => _name;
        set
        {
          if (string.Equals(_name, value, StringComparison.Ordinal)) return;
          _name = value;
          OnPropertyChanged();
        }
      }

      private DmsValidateMessageError _validateMessageError;

      public DmsValidateMessageError ValidateMessageError
      {
        get => _validateMessageError;
        private set
        {
          if (_validateMessageError == value) return;
          _validateMessageError = value;
          OnPropertyChanged();
        }
      }

      private DmsMultiSyntaxError _multiSyntaxError;

      public DmsMultiSyntaxError MultiSyntaxError
      {
        get => _multiSyntaxError;
        private set
        {
          if (_multiSyntaxError == value) return;
          _multiSyntaxError = value;
          OnPropertyChanged();
        }
      }

      private short _multiSyntaxErrorPosition;

      public short MultiSyntaxErrorPosition
      {
        get => _multiSyntaxErrorPosition;
        private set
        {
          if (_multiSyntaxErrorPosition == value) return;
          _multiSyntaxErrorPosition = value;
          OnPropertyChanged();
        }
      }

      private DmsActivateMsgError _activationMessageError;

      public DmsActivateMsgError ActivationMessageError
      {
        get => _activationMessageError;
        private set
        {
          if (_activationMessageError == value) return;
          _activationMessageError = value;
          OnPropertyChanged();
        }
      }

      private DmsMessageStatus _messageStatus;

      public DmsMessageStatus MessageStatus
      {
        get => _messageStatus;
        set
        {
          if (_messageStatus == value) return;
          _messageStatus = value;
          OnPropertyChanged();
        }
      }
      private string _ipAddress;

      public string IpAddress
      {
        get => _ipAddress;
        set
        {
          if (string.Equals(_ipAddress, value, StringComparison.Ordinal)) return;
          _ipAddress = value;
          OnPropertyChanged();
        }
      }

      public ActivateMessage()
      {

      }

      public ActivateMessage(string script, string name, string ipAddress)
      {
        Script = script;
        Name = name;
        IpAddress = ipAddress;
      }

      /// <summary>
      /// The name is written before the script, the reverse of the order GetCurrentMessage reads in
      /// its reply.
      /// </summary>
      public void Serialize(BinaryWriter w, float version)
      {
        // A null name becomes empty and stays stored on the instance, so Name reads as empty
        // afterwards and PropertyChanged fires for that change. The script is handled the same
        // way.
        Name ??= string.Empty;
        // The prefix is the string's character count. The (ushort) cast keeps only the low 16 bits
        // of any longer length.
        w.WriteUInt16BigEndian((ushort)Name.Length);
        w.Write(Encoding.ASCII.GetBytes(Name));

        Script ??= string.Empty;
        w.WriteUInt16BigEndian((ushort)Script.Length);
        w.Write(Encoding.ASCII.GetBytes(Script));
        // IPAddress.Parse throws on a null or malformed address. An IPv4 address writes 4 bytes
        // and an IPv6 address writes 16, with no length prefix in front.
        var ipBytes = IPAddress.Parse(IpAddress).GetAddressBytes();
        w.Write(ipBytes);
      }


      /// <summary>
      /// The reply is eight bytes: two single-byte codes followed by three big-endian signed 16-bit
      /// values.
      /// </summary>
      public void Deserialize(BinaryReader r, float version)
      {
        MessageStatus = (DmsMessageStatus)r.ReadByte();
        ValidateMessageError = (DmsValidateMessageError)r.ReadByte();
        MultiSyntaxError = (DmsMultiSyntaxError)r.ReadInt16BigEndian();
        MultiSyntaxErrorPosition = r.ReadInt16BigEndian();
        ActivationMessageError = (DmsActivateMsgError)r.ReadInt16BigEndian();
      }

      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
      {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Requests the descriptor of one graphic by id and decodes the reply into a fresh Graphic plus
    /// its type, CRC, status and block size.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class GetGraphicInfo : INotifyPropertyChanged, IVip16Deserializable, IVip16Serializable
    {
      /// <summary>
      /// Only the id constructor sets this field. The parameterless constructor leaves it at 0,
      /// which is what Serialize then sends.
      /// </summary>
      private readonly ushort _graphId;

      private DmsGraphicType _graphicType;

      public DmsGraphicType GraphicType
      {
        get => _graphicType;
        set
        {
          if (_graphicType == value) return;
          _graphicType = value;
          OnPropertyChanged();
        }
      }

      private Graphic _graphic;
      public Graphic Graph
      {
        get => _graphic;
        set
        {
          if (Equals(_graphic, value)) return;
          _graphic = value;
          OnPropertyChanged();
        }
      }

      private DmsGraphicStatus _graphicStatus;

      public DmsGraphicStatus GraphicStatus
      {
        get => _graphicStatus;
        set
        {
          if (_graphicStatus == value) return;
          _graphicStatus = value;
          OnPropertyChanged();
        }
      }

      private ushort _graphicBlockSize;

      public ushort GraphicBlockSize
      {
        get => _graphicBlockSize;
        set
        {
          if (_graphicBlockSize == value) return;
          _graphicBlockSize = value;
          OnPropertyChanged();
        }
      }

      private int _crc;
      public int Crc
      {
        get => _crc;
        set
        {
          if (_crc == value) return;
          _crc = value;
          OnPropertyChanged();
        }
      }
      public GetGraphicInfo()
      {

      }
      public GetGraphicInfo(ushort graphId)
      {
        _graphId = graphId;
      }

      public void Serialize(BinaryWriter w, float version)
      {
        // The request body is just the two-byte id.
        w.WriteUInt16BigEndian(_graphId);
      }

      /// <summary>
      /// Reply order: number, name length and name, height, width, type, CRC, transparency flag,
      /// colour byte count and colour bytes, status, block size.
      /// </summary>
      public void Deserialize(BinaryReader r, float version)
      {
        Graph = new Graphic
        {
          Number = r.ReadUInt16BigEndian()
        };

        var nameLen = r.ReadUInt16BigEndian();
        Graph.Name = Encoding.ASCII.GetString(r.ReadBytes(nameLen));
        Graph.Height = r.ReadUInt16BigEndian();
        Graph.Width = r.ReadUInt16BigEndian();
        GraphicType = (DmsGraphicType)r.ReadUInt16BigEndian();
        // The CRC is read as 16 bits and widened into the int property, so its value stays within
        // 0 to 65535.
        Crc = r.ReadUInt16BigEndian();
        // Only exactly 1 counts as set; any other value, such as 2, is treated as unset.
        var hasTransparentWarning = r.ReadUInt16BigEndian() == 1;
        var transparentColorHelp = r.ReadUInt16BigEndian();
        // The colour bytes are consumed whether or not the flag is set, which keeps the status and
        // block size that follow aligned.
        var transparentColorHelpBytes = r.ReadBytes(transparentColorHelp);
        if (hasTransparentWarning)
        {
          if (GraphicType == DmsGraphicType.Color24BitGraphicType)
          {
            // The three bytes are packed as red, green, blue: 0x12, 0x34, 0x56 give 0x123456.
            Graph.TransparentColor = transparentColorHelpBytes[0] << 16 | transparentColorHelpBytes[1] << 8 | transparentColorHelpBytes[2];
          }
          else
          {
            // For other graphic types only the first byte matters: nonzero maps to
            // MultiParameters.DefaultAmberColor and zero maps to 0. When the flag is unset,
            // TransparentColor keeps whatever the new Graphic starts with.
            Graph.TransparentColor = transparentColorHelpBytes[0] > 0 ? MultiParameters.DefaultAmberColor : 0;
          }
        }
        GraphicStatus = (DmsGraphicStatus)r.ReadUInt16BigEndian();
        GraphicBlockSize = r.ReadUInt16BigEndian();
      }

      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
      {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Uploads a graphic's descriptor built from a Graphic and a colour scheme, and reads back a
    /// single 16-bit status word.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class SetGraphicInfo : INotifyPropertyChanged, IVip16Serializable, IVip16Deserializable
    {
      private readonly Graphic _graph;
      private readonly DmsColorScheme _colorScheme;
      private DmsGraphicStatus _graphicStatus;

      public DmsGraphicStatus GraphicStatus
      {
        get => _graphicStatus;
        set
        {
          if (_graphicStatus == value) return;
          _graphicStatus = value;
          OnPropertyChanged();
        }
      }

      public SetGraphicInfo()
      {

      }
      /// <summary>
      /// Serialize reads from the graph passed in here, so it needs an instance built with this
      /// constructor.
      /// </summary>
      public SetGraphicInfo(Graphic graph, DmsColorScheme colorScheme)
      {
        _graph = graph;
        _colorScheme = colorScheme;
      }
      public void Serialize(BinaryWriter w, float version)
      {
        w.WriteUInt16BigEndian((ushort)_graph.Number);
        // The number is written a second time into a slot marked reserved.
        w.WriteUInt16BigEndian((ushort)_graph.Number);//RFU
        // A null or empty name is set to empty on _graph itself before its length is written.
        if (string.IsNullOrEmpty(_graph.Name))
          _graph.Name = string.Empty;

        w.WriteUInt16BigEndian((ushort)_graph.Name.Length);
        w.WriteAsciiToBytes(_graph.Name);
        w.WriteUInt16BigEndian((ushort)_graph.Height);
        w.WriteUInt16BigEndian((ushort)_graph.Width);
        // The monochrome scheme maps to the 1-bit graphic type, and every other scheme is labelled
        // 24-bit colour. A scheme rejected by the default case below throws only after these
        // fields are already in the writer.
        w.WriteUInt16BigEndian(_colorScheme == DmsColorScheme.Monochrome1Bit ? (ushort)DmsGraphicType.Monochrome1BitGraphicType : (ushort)DmsGraphicType.Color24BitGraphicType);
        w.WriteUInt16BigEndian((ushort)_graph.Id);//RFU
        // Writes 1 when a transparent colour is set and 0 otherwise, the same flag that
        // GetGraphicInfo reads back.
        w.WriteUInt16BigEndian((ushort)(_graph.TransparentColor != null ? 1 : 0));

        // The monochrome scheme keeps this single zero byte, so its colour block is always a
        // length of 1 followed by 0.
        var bitmap = new byte[1];
        switch (_colorScheme)
        {
          case DmsColorScheme.Monochrome1Bit:
            break;
          case DmsColorScheme.Color24Bit:
          case DmsColorScheme.Beltedex4Color:
            if (_graph.TransparentColor != null)
            {
              var color = (int)_graph.TransparentColor;
              // Splits a colour such as 0x123456 into 0x12, 0x34, 0x56, the reverse of the packing
              // in GetGraphicInfo.
              bitmap = new[]
              {
                (byte) (color >> 16 & 0xFF), //Red
                (byte) (color >> 8 & 0xFF),  //Green
                (byte) (color & 0xFF)        //Blue
              };
            }
            else
            {
              // With no transparent colour, three zero bytes are sent, so both colour schemes
              // always send a 3-byte block.
              bitmap = new byte[3];
            }
            break;
          default:
            throw new NotSupportedException("OtherColorGraphic");
        }

        w.WriteUInt16BigEndian((ushort)bitmap.Length);
        w.Write(bitmap);

      }

      public void Deserialize(BinaryReader r, float version)
      {
        GraphicStatus = (DmsGraphicStatus)r.ReadUInt16BigEndian();
      }

      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
      {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Sends a graphic number for validation and decodes the single big-endian status word in the
    /// reply.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class ValidateGraphic : INotifyPropertyChanged, IVip16Deserializable, IVip16Serializable
    {
      private readonly ushort _graphId;

      private DmsGraphicStatus _graphicStatus;

      public DmsGraphicStatus Status
      {
        get => _graphicStatus;
        set
        {
          if (_graphicStatus == value) return;
          _graphicStatus = value;
          OnPropertyChanged();
        }
      }

      public ValidateGraphic()
      {

      }
      public ValidateGraphic(ushort graphNumber)
      {
        _graphId = graphNumber;
      }

      public void Serialize(BinaryWriter w, float version)
      {
        w.WriteUInt16BigEndian(_graphId);
      }

      public void Deserialize(BinaryReader r, float version)
      {
        // The status is read as a signed 16-bit value here, whereas GetGraphicInfo and
        // SetGraphicInfo read their status unsigned.
        Status = (DmsGraphicStatus)r.ReadInt16BigEndian();
      }

      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
      {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Fetches one block of a graphic's bitmap. The request is the bitmap index followed by the
    /// block number, and the reply is a 16-bit length followed by that many bytes.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class GetGraphicBlockBitmap : INotifyPropertyChanged, IVip16Deserializable, IVip16Serializable
    {
      private readonly ushort _bitmapIndex;
      private readonly ushort _blockNumber;
      private byte[] _blockBitmap;

      public byte[] BlockBitmap
      {
        get => _blockBitmap;
        set
        {
          if (Equals(_blockBitmap, value)) return;
          _blockBitmap = value;
          OnPropertyChanged();
        }
      }

      public GetGraphicBlockBitmap()
      {

      }
      public GetGraphicBlockBitmap(ushort bitmapIndex, ushort blockNumber)
      {
        _bitmapIndex = bitmapIndex;
        _blockNumber = blockNumber;
      }

      public void Serialize(BinaryWriter w, float version)
      {
        w.WriteUInt16BigEndian(_bitmapIndex);
        w.WriteUInt16BigEndian(_blockNumber);
      }

      public void Deserialize(BinaryReader r, float version)
      {
        var bmLenght = r.ReadUInt16BigEndian();
        // A length of 0 gives an empty array, and ReadBytes returns fewer bytes if the stream ends
        // first.
        BlockBitmap = r.ReadBytes(bmLenght);
      }

      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
      {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Uploads one bitmap block as graph id, block number, 16-bit length and then the raw bytes. No
    /// reply fields are decoded.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class SetGraphicBlockBitmap : INotifyPropertyChanged, IVip16Serializable, IVip16Deserializable
    {
      private readonly ushort _blockNumber;
      private readonly byte[] _blockBitmap;
      private readonly ushort _graphId;

      public SetGraphicBlockBitmap()
      {

      }
      public SetGraphicBlockBitmap(ushort graphId, ushort blockNumber, byte[] blockBitmap)
      {
        _graphId = graphId;
        _blockNumber = blockNumber;
        _blockBitmap = blockBitmap;
      }

      public void Serialize(BinaryWriter w, float version)
      {
        // A null block writes nothing at all, not even the ids, which leaves the request body
        // empty.
        if (_blockBitmap == null) return;
        w.WriteUInt16BigEndian(_graphId);
        w.WriteUInt16BigEndian(_blockNumber);
        // The (ushort) cast keeps only the low 16 bits of the block length.
        w.WriteUInt16BigEndian((ushort)_blockBitmap.Length);
        w.Write(_blockBitmap);
      }

      public void Deserialize(BinaryReader r, float version)
      {

      }

      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
      {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Decodes a reply made of a single big-endian 16-bit CRC, the same width as CurrentMessageCrc
    /// in the status reply.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class GetCurrentMessageCrc : INotifyPropertyChanged, IVip16Deserializable
    {
      private ushort _crc;

      public ushort Crc
      {
        get => _crc;
        set
        {
          if (_crc == value) return;
          _crc = value;
          OnPropertyChanged();
        }
      }

      public void Deserialize(BinaryReader r, float version)
      {
        Crc = r.ReadUInt16BigEndian();
      }

      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
      {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Holds latitude, longitude and bearing as big-endian int32 values, with latitude and
    /// longitude in millionths of a degree. GetStatus fills one directly from its schema 1 section.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class GetGps : INotifyPropertyChanged, IVip16Deserializable
    {
      private int _latitude;

      public int Latitude
      {
        get => _latitude;
        set
        {
          if (_latitude == value) return;
          _latitude = value;
          OnPropertyChanged();
        }
      }

      private int _longitude;

      public int Longitude
      {
        get => _longitude;
        set
        {
          if (_longitude == value) return;
          _longitude = value;
          OnPropertyChanged();
        }
      }

      private int _bearing;

      public int Bearing
      {
        get => _bearing;
        set
        {
          if (_bearing == value) return;
          _bearing = value;
          OnPropertyChanged();
        }
      }

      public void Deserialize(BinaryReader r, float version)
      {
        Latitude = r.ReadInt32BigEndian();
        Longitude = r.ReadInt32BigEndian();
        Bearing = r.ReadInt32BigEndian();
      }

      /// <summary>
      /// Divides by one million: 48123456 and -122345678 become 48.123456 and -122.345678. Returns
      /// null when latitude falls outside -90 to 90, longitude falls outside -180 to 180, or both
      /// are zero.
      /// </summary>
      public GpsPosition ToGpsPosition()
      {
        var res = new GpsPosition
        {
          Latitude = Latitude / 1000000.0,
          Longitude = Longitude / 1000000.0
        };

        // Testing against double.Epsilon makes the zero check exact, so a coordinate of 0.000001
        // is kept.
        if (res.Latitude > 90 || res.Latitude < -90 ||
            res.Longitude > 180 || res.Longitude < -180 ||
            Math.Abs(res.Latitude) < double.Epsilon && Math.Abs(res.Longitude) < double.Epsilon)
        {
          res = null;
        }

        return res;
      }

      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
      {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Sends a file name as a 16-bit length followed by ASCII bytes, and reads back a single
    /// DownloadFileStatus byte.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class PrepareFile : INotifyPropertyChanged, IVip16Deserializable, IVip16Serializable
    {
      private DownloadFileStatus _status;
      private readonly string _fileName;

      public DownloadFileStatus Status
      {
        get => _status;
        set
        {
          if (_status == value) return;
          _status = value;
          OnPropertyChanged();
        }
      }

      public PrepareFile()
      {

      }
      public PrepareFile(string fileName)
      {
        // A null name is stored as empty, which Serialize treats as having nothing to send.
        _fileName = fileName ?? string.Empty;
      }

      public void Serialize(BinaryWriter w, float version)
      {
        // An empty name produces an empty request body.
        if (_fileName == string.Empty) return;
        w.WriteUInt16BigEndian((ushort)_fileName.Length);
        w.WriteAsciiToBytes(_fileName);
      }

      public void Deserialize(BinaryReader r, float version)
      {
        Status = (DownloadFileStatus)r.ReadByte();
      }

      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
      {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Requests one block of a named file and takes the entire reply as the block's data.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class DownloadFile : INotifyPropertyChanged, IVip16Deserializable, IVip16Serializable
    {
      private byte[] _data;
      private readonly int _blockNumber;
      private readonly int _buffLength;
      private readonly string _fileName;

      public byte[] Data
      {
        get => _data;
        set
        {
          if (Equals(_data, value)) return;
          _data = value;
          OnPropertyChanged();
        }
      }

      public DownloadFile()
      {

      }
      public DownloadFile(int blockNumber, int buffLength, string fileName)
      {
        _blockNumber = blockNumber;
        _buffLength = buffLength;
        _fileName = fileName;
      }

      public void Serialize(BinaryWriter w, float version)
      {
        // Block number and buffer length go out as big-endian 32-bit values, followed by the name.
        w.WriteInt32BigEndian(_blockNumber);
        w.WriteInt32BigEndian(_buffLength);
        // The name length is written as signed 16-bit here, unlike the unsigned prefixes used by
        // the other requests.
        w.WriteInt16BigEndian((short)_fileName.Length);
        w.WriteAsciiToBytes(_fileName);
      }

      public void Deserialize(BinaryReader r, float version)
      {
        // An empty stream leaves Data as it was before this call.
        if (r.BaseStream.Length == 0) return;
        // Asks for as many bytes as the whole stream holds, counted from the current position. If
        // the reader is not at the start, ReadBytes returns only what remains, and there is no
        // length prefix.
        Data = r.ReadBytes((int)r.BaseStream.Length);
      }

      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
      {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
    }


    private static object GetJsonObject(BinaryReader reader)
    {
      var data = reader.ReadBytes((int)reader.BaseStream.Length - 1);
      return JsonConvert.DeserializeObject(Encoding.ASCII.GetString(data));
    }
  }
}

using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace BelteDex.JamLogic.Model
{
    /// <summary>
    /// One logged reading of a device: when it was logged and its values; Value is the first one,
    /// or null when there is none.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class LogRow
    {
        [ProtoMember(1)]
        public DateTime DateTime { get; set; }

        public object[] Values { get; set; }

        public object Value => Values == null || Values.Length == 0 ? null : Values[0];

        // protobuf-net cannot carry object, so on the wire (gRPC) each value travels as a LogRowValue.
        [ProtoMember(2)]
        private List<LogRowValue> _wireValues;

        [ProtoBeforeSerialization]
        private void BeforeSerialization() => _wireValues = Values?.Select(LogRowValue.From).ToList();

        [ProtoAfterDeserialization]
        private void AfterDeserialization()
        {
            Values = (_wireValues ?? new List<LogRowValue>()).Select(t => t.ToObject()).ToArray();
            _wireValues = null;
        }
    }

    /// <summary>
    /// Several readings of one log, as a log provider returns them.
    /// </summary>
    [Serializable]
    public class LogRowCollection : List<LogRow>
    {
    }
}

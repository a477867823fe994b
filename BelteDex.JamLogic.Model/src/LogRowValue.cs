using System;
using System.Globalization;
using ProtoBuf;

namespace BelteDex.JamLogic.Model
{
    /// <summary>
    /// One value of a LogRow on the wire: its type code and its invariant text (dates in round-trip
    /// form), turned back into the same primitive type on arrival; null is TypeCode.Empty.
    /// </summary>
    [ProtoContract]
    public class LogRowValue
    {
        [ProtoMember(1)]
        public TypeCode TypeCode { get; set; }

        [ProtoMember(2)]
        public string Text { get; set; }

        public static LogRowValue From(object value)
        {
            return new LogRowValue
            {
                TypeCode = Convert.GetTypeCode(value),
                Text = value is DateTime date ? date.ToString("o", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture)
            };
        }

        public object ToObject()
        {
            return TypeCode == TypeCode.Empty ? null : Convert.ChangeType(Text, TypeCode, CultureInfo.InvariantCulture);
        }
    }
}

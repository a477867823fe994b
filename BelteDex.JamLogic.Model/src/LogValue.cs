/*
 * Wraps one loosely typed value in a LogValue<T> whose public Value is serialized implicitly by
 * protobuf. GetLogValue chooses T from the value's runtime type through TypeSwitch, drawing on a
 * fixed list of primitives, nullables, Pair types and an eight-ushort Octet.
 */
using ProtoBuf;
using System;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model
{
    [Serializable(), ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class LogValue<T> : ILogValue<T>
    {
        public LogValue() { }
       
        public T Value { get; set; }

        public static ILogValue GetLogValue(object value)
        {
            // res stays null unless one of the cases below assigns it, and the null check after
            // the switch depends on that.
            ILogValue res = null;
            // Each case lambda writes into res through a closure rather than returning a value.
            TypeSwitch.Do(
                value,
                TypeSwitch.Case<byte>(v => res = new LogValue<byte> { Value = v }),
                TypeSwitch.Case<string>(v => res = new LogValue<string> { Value = v }),
                TypeSwitch.Case<ulong>(v => res = new LogValue<ulong> { Value = v }),
                TypeSwitch.Case<uint>(v => res = new LogValue<uint> { Value = v }),
                TypeSwitch.Case<ushort?>(v => res = new LogValue<ushort?> { Value = v }),
                TypeSwitch.Case<float?>(v => res = new LogValue<float?> { Value = v }),
                TypeSwitch.Case<byte?>(v => res = new LogValue<byte?> { Value = v }),
                TypeSwitch.Case<uint?>(v => res = new LogValue<uint?> { Value = v }),
                TypeSwitch.Case<Pair<uint, uint>>(v => res = new LogValue<Pair<uint, uint>> { Value = v }),
                TypeSwitch.Case<Pair<float, float>>(v => res = new LogValue<Pair<float, float>> { Value = v }),
                TypeSwitch.Case<Pair<string, string>>(v => res = new LogValue<Pair<string, string>> { Value = v }),
                TypeSwitch.Case<Octet<ushort, ushort, ushort, ushort, ushort, ushort, ushort, ushort>>(v => res = new LogValue<Octet<ushort, ushort, ushort, ushort, ushort, ushort, ushort, ushort>> { Value = v }));

            // A value matching none of the listed types, such as an int, leaves res null and ends
            // in an InvalidOperationException with no message.
            if (res is null)
            {
                throw new InvalidOperationException();
            }
            else
            {
                return res;
            }
        }
    }
 }

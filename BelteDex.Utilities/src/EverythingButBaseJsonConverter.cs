using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace BelteDex.Utilities
{
    /// <summary>
    /// Writes the object being serialized with only the members its own class declares: members
    /// inherited from a base class, and overrides of base members, are left out. JsonIgnore and
    /// the other Newtonsoft member settings apply as usual, and values below the root are written
    /// in full. Reading is not supported; JsonConvert.PopulateObject reads such JSON back.
    /// </summary>
    public class EverythingButBaseJsonConverter : JsonConverter
    {
        private const BindingFlags DeclaredMembers =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Set while the root is written, so nested values are not converted again.
        private bool _writing;

        public override bool CanRead => false;

        public override bool CanConvert(Type objectType)
        {
            return !_writing && objectType.IsClass && objectType != typeof(string);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            _writing = true;
            try
            {
                var type = value.GetType();
                if (serializer.ContractResolver.ResolveContract(type) is not JsonObjectContract contract)
                {
                    serializer.Serialize(writer, value);
                    return;
                }

                writer.WriteStartObject();
                if ((serializer.TypeNameHandling & TypeNameHandling.Objects) != 0)
                {
                    writer.WritePropertyName("$type");
                    writer.WriteValue(type.FullName + ", " + type.Assembly.GetName().Name);
                }

                foreach (var property in contract.Properties)
                {
                    if (property.Ignored || !property.Readable || !IsDeclaredBy(type, property.UnderlyingName)
                        || (property.ShouldSerialize != null && !property.ShouldSerialize(value)))
                    {
                        continue;
                    }

                    var member = property.ValueProvider.GetValue(value);
                    writer.WritePropertyName(property.PropertyName);
                    // A converter named on the member itself (JsonConverter attribute) still applies.
                    if (member != null && property.Converter is { CanWrite: true } memberConverter)
                    {
                        memberConverter.WriteJson(writer, member, serializer);
                    }
                    else
                    {
                        serializer.Serialize(writer, member);
                    }
                }

                writer.WriteEndObject();
            }
            finally
            {
                _writing = false;
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        private static bool IsDeclaredBy(Type type, string memberName)
        {
            var property = type.GetProperty(memberName, DeclaredMembers);
            if (property != null)
            {
                var accessor = property.GetMethod ?? property.SetMethod;
                return accessor.GetBaseDefinition().DeclaringType == type;
            }

            return type.GetField(memberName, DeclaredMembers) != null;
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Utilities;
using BelteDex.JamLogic.Model.VIP16.SpeedTrailer;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    /// <summary>
    /// A container only containing triggers for a speed trailer.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SpeedTrailerTriggers : FileContainer, IEquatable<SpeedTrailerTriggers>
    {
        /// <summary>
        /// Backing fields hold no defaults, so Model, Config and Bitmap start null until set or
        /// populated from JSON.
        /// </summary>
        SpeedTrailerModel _model;
        SpeedTrailerTriggersObject _config;
        List<byte> _bitmap;

        /// <summary>
        /// Creates an instance of the <see cref="SpeedTrailerTriggers"/> class.
        /// </summary>
        public SpeedTrailerTriggers() { }

        /// <summary>
        /// Container type.
        /// </summary>
        [ProtoIgnore]
        public override ContainerType Type
        {
            get { return ContainerType.SpeedTrailerTriggers; }
        }

        /// <summary>
        /// Model of the trailer.
        /// </summary>
        public SpeedTrailerModel Model
        {
            get { return _model; }
            set
            {
                if (_model == value) return;
                _model = value;
                NotifyPropertyChanged(propertyIndex.Model);
            }
        }

         /// <summary>
        /// Configuration of size of trigger messages by lane, message number, and trigger number.
        /// </summary>
        public SpeedTrailerTriggersObject Config
        {
            get { return _config; }
            set
            {
                // Relies on the Equals of SpeedTrailerTriggersObject; if it only compares
                // references, an edited shared instance raises no notice.
                if (Equals(_config, value)) return;
                _config = value;
                NotifyPropertyChanged(propertyIndex.Config);
            }
        }
        
        /// <summary>
        /// Single dimensional list of bytes representing the bitmap
        /// </summary>
        public List<byte> Bitmap
        {
            get { return _bitmap; }
            set
            {
                // Equals on a List compares references only, so the same list instance with edited
                // contents raises no notice.
                if (Equals(_bitmap, value)) return;
                _bitmap = value;
                NotifyPropertyChanged(propertyIndex.Bitmap);
            }
        }

        public bool Equals(SpeedTrailerTriggers other)
        {
            // A null argument is never equal; a reference to this same instance still runs the
            // full comparison below.
            if (other is null) return false;
            // Type is fixed per class, so this check only fails against a subclass that overrides
            // Type.
            if (Type.Equals(other.Type)){
                // Model and Config are compared through the static Equals, so null values on
                // either side compare without throwing.
                if((Equals(Model, other.Model)) && Equals(Config, other.Config)){
                    // Two null Bitmaps count as equal; otherwise both lists must be set and hold
                    // the same bytes.
                    if((Bitmap == null && other.Bitmap == null) || (Bitmap != null && other.Bitmap != null && Bitmap.SequenceEqual(other.Bitmap))) return true;
                }
            }
            return false;
        }
        
        [JsonIgnore]
        [ProtoIgnore]
        public string SerializedData
        {
            get
            {
                // The EverythingButBaseJsonConverter is used so the JSON holds this container's
                // own fields; SerializedData itself is skipped through JsonIgnore, so it does not
                // nest inside itself.
                return JsonConvert.SerializeObject(this, Formatting.Indented,
                    new EverythingButBaseJsonConverter());
            }
            set
            {
                // Re-serializes the current state to compare, so assigning identical JSON raises
                // no notice; the compare is ordinal and whitespace-sensitive, so JSON that differs
                // only in formatting still repopulates.
                if (string.Equals(SerializedData, value, StringComparison.Ordinal)) return;
                
                // Deserialize into the current object (won't replace it, will just fill it in)
                JsonConvert.PopulateObject(value, this, new JsonSerializerSettings()
                    {ObjectCreationHandling = ObjectCreationHandling.Replace});

                // Populating goes through the public setters, so each changed property has already
                // raised its own notice before this combined one.
                NotifyPropertyChanged(propertyIndex.SerializedData);
            }
        }
    }
}

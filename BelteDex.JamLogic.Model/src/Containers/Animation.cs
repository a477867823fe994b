/*
 * Wraps GIF image bytes as a FileContainer that also records the image's pixel width and height.
 * FromByteArray is the parsing entry point: it checks the header and fills all three properties.
 * Their setters raise change notifications only on a real change, and protobuf-net serializes the
 * three fields implicitly.
 */
using System;
using ProtoBuf;
using ContainerType = BelteDex.JamLogic.Model.Constants.ContainerType;

namespace BelteDex.JamLogic.Model.Containers
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    [Serializable]
    public class Animation : FileContainer
    {
        private byte[] data;
        private int width;
        private int height;

        public Animation()
        {

        }

        [ProtoIgnore]
        public override ContainerType Type => ContainerType.Animation;

        /// <summary>
        /// Returns null for null input, for fewer than 10 bytes, or when the first three bytes are
        /// not "GIF". Width and height come from offsets 6 and 8 of the GIF header. They are read
        /// as signed 16-bit values in machine byte order, so on a little-endian machine the bytes
        /// 0x40 0x01 at offset 6 give a width of 320.
        /// </summary>
        public static Animation FromByteArray(byte[] data)
        {
            if (data is null || data.Length < 10)
            {
                return null;
            }

            if (data[0] != 'G' || data[1] != 'I' || data[2] != 'F')
            {
                return null;
            }

            return new Animation()
            {
                Data = data,
                Width = BitConverter.ToInt16(data, 6),
                Height = BitConverter.ToInt16(data, 8)
            };
        }

        public byte[] Data
        {
            get => data;
            set
            {
                // Arrays compare by reference here, so assigning a new array with identical
                // content still counts as a change.
                if (Equals(data, value))
                {
                    return;
                }

                data = value;
                RaisePropertyChanged(fieldId: ModelFieldId.Data);
            }
        }

        public int Width
        {
            get => width;

            set
            {
                if (width == value)
                {
                    return;
                }

                width = value;
                RaisePropertyChanged(fieldId: ModelFieldId.Width);
            }
        }

        public int Height
        {
            get => height;

            set
            {
                if (height == value)
                {
                    return;
                }

                height = value;
                RaisePropertyChanged(fieldId: ModelFieldId.Height);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Containers
{
    /// <summary>
    /// A container stored as a file (messages, graphics, schedules, workflows, reports). Tags 300
    /// and up identify the subtypes on the wire.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(300, typeof(Animation))]
    [ProtoInclude(301, typeof(ReportSchema))]
    [ProtoInclude(302, typeof(Schedule))]
    [ProtoInclude(303, typeof(SpeedTrailerTriggers))]
    [ProtoInclude(304, typeof(Workflow))]
    [ProtoInclude(305, typeof(WorkflowTemplate))]
    [ProtoInclude(306, typeof(Message))]
    [ProtoInclude(307, typeof(Graphic))]
    public abstract class FileContainer : ContainerBase
    {
    }

    /// <summary>
    /// A folder of containers; subclasses are the special folders. Tags 400 and up identify them.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(400, typeof(AutoAssignDeviceFolder))]
    [ProtoInclude(401, typeof(SwzFolder))]
    [ProtoInclude(402, typeof(ExternalWorkzoneFolder))]
    public class Folder : ContainerBase
    {
        [ProtoIgnore]
        public override ContainerType Type => ContainerType.Folder;

        /// <summary>
        /// The folder's children as (type, id), so a folder tells what it holds without its
        /// children being loaded.
        /// </summary>
        [ProtoMember(1)]
        public List<Tuple<ContainerType, int>> Childs { get; set; } = new();
    }

    /// <summary>
    /// A sign message: its MULTI script and the graphics the script refers to.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class Message : FileContainer
    {
        private string script;
        private ICollection<Graphic> graphics = new List<Graphic>();

        [ProtoIgnore]
        public override ContainerType Type => ContainerType.Message;

        [ProtoMember(1)]
        public string Script
        {
            get => script;
            set
            {
                if (string.Equals(script, value, StringComparison.Ordinal))
                    return;
                script = value;
                RaisePropertyChanged();
            }
        }

        [ProtoMember(2)]
        public ICollection<Graphic> Graphics
        {
            get => graphics;
            set
            {
                if (Equals(graphics, value))
                    return;
                graphics = value;
                RaisePropertyChanged();
            }
        }
    }

    /// <summary>
    /// A sign graphic: its number in the sign's graphic table, its size in pixels, its bitmap and
    /// the colour drawn as transparent (null for none).
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class Graphic : FileContainer
    {
        private int number;
        private int height;
        private int width;
        private int? transparentColor;
        private byte[] image;

        [ProtoIgnore]
        public override ContainerType Type => ContainerType.Graphic;

        [ProtoMember(1)]
        public int Number { get => number; set { if (number == value) return; number = value; RaisePropertyChanged(); } }

        [ProtoMember(2)]
        public int Height { get => height; set { if (height == value) return; height = value; RaisePropertyChanged(); } }

        [ProtoMember(3)]
        public int Width { get => width; set { if (width == value) return; width = value; RaisePropertyChanged(); } }

        [ProtoMember(4)]
        public int? TransparentColor { get => transparentColor; set { if (transparentColor == value) return; transparentColor = value; RaisePropertyChanged(); } }

        [ProtoMember(5)]
        public byte[] Image { get => image; set { if (Equals(image, value)) return; image = value; RaisePropertyChanged(); } }

        /// <summary>
        /// Encodes each graphic as one protobuf message, in order; null gives null.
        /// </summary>
        /// <summary>
        /// A message showing only this graphic, e.g. "[g1]" for graphic number 1.
        /// </summary>
        public Message MessageFromGraphic()
        {
            return new Message { Script = $"[g{Number}]", Graphics = new List<Graphic> { this } };
        }

        public static List<byte[]> GetBinaryGraphics(IEnumerable<Graphic> graphics)
        {
            return graphics?.Select(g =>
            {
                using var ms = new MemoryStream();
                Serializer.Serialize(ms, g);
                return ms.ToArray();
            }).ToList();
        }

        /// <summary>
        /// Decodes what GetBinaryGraphics produced; null gives null.
        /// </summary>
        public static List<Graphic> GetObjectGraphics(List<byte[]> graphics)
        {
            return graphics?.Select(b => Serializer.Deserialize<Graphic>(new ReadOnlyMemory<byte>(b))).ToList();
        }
    }
}

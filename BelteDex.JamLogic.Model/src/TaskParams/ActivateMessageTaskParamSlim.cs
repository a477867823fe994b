/*
 * Flattened form of an ActivateMessage request that holds the message as Name, Script and binary
 * Graphics rather than as a Message object. FromMessage fills these three members from a Message,
 * and ToMessage builds a Message back from them. Graphic converts between graphic objects and byte
 * arrays in each direction.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ActivateMessageTaskParamSlim : TaskParam
    {
        /// <summary>
        /// Uses the same TaskType as ActivateMessageTaskParam, so only the runtime type tells the
        /// two requests apart.
        /// </summary>
        public ActivateMessageTaskParamSlim() { TaskType = TaskType.ActivateMessage; }

        public bool ForceDefaultMessage { get; set; }
        public string Name { get; set; }
        public string Script { get; set; }
        public List<byte[]> Graphics { get; set; }
        public Dictionary<string, string> ActivationParameters { get; set; }
        public ActivateMessageExtendedTaskParams ExtendedParameters { get; set; }
        public string ActivationInformation { get; set; }

        /// <summary>
        /// Copies only Name, Script and Graphics, and turns null strings into empty ones. A null
        /// message throws NullReferenceException on the first access.
        /// </summary>
        public void FromMessage(Message message)
        {
            Name = message.Name ?? string.Empty;
            Script = message.Script ?? string.Empty;
            Graphics = Graphic.GetBinaryGraphics(message.Graphics);
        }

        public Message ToMessage()
        {
            // Builds a new Message on every call. ForceDefaultMessage, ActivationParameters,
            // ExtendedParameters and ActivationInformation are not copied into it.
            return new Message
                   {
                       Name = Name ?? string.Empty,
                       Script = Script ?? string.Empty,
                       Graphics = Graphic.GetObjectGraphics(Graphics)
                   };
        }
    }
}

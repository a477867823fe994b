using System;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Client.WpfInterface.ClipboardOperations
{
    [Serializable]
    public abstract class ClipboardOperation
    {
        /// <summary>
        /// Format of the clipboard operation.
        /// </summary>
        public static readonly string Format = Guid.NewGuid().ToString();

        /// <summary>
        /// Data of the clipboard operation.
        /// </summary>
        public static object Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClipboardOperation"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        protected ClipboardOperation(object data)
        {
            // Data is static, so constructing any operation overwrites the data of every earlier
            // one.
            Data = data;
        }
    }
}

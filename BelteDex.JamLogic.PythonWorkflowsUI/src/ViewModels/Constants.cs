/*
 * Holds shared string constants: labels for item kinds (device, radar, route and others) and the
 * full names of six built-in .NET types.
 */
namespace BelteDex.JamLogic.PythonWorkflowsUI.ViewModels
{
    public class Constants
    {
        public const string TypeDevice = "Device";
        public const string TypeRadar = "Radar";
        public const string TypeVms = "Vms";
        public const string TypeRoute = "Route";
        public const string TypeHar = "Har";
        public const string TypeFolderAqw = "FolderAQW";
        public const string TypeMessage = "Message";
        public const string TypeMailinglist = "MailingList";
        public const string TypeHarAudio = "HarAudio";

        /// <summary>
        /// Each value equals Type.FullName of its type; for example typeof(int).FullName is
        /// "System.Int32", so these compare directly with reflected type names.
        /// </summary>
        public const string SystemTypeInt32 = "System.Int32";
        public const string SystemTypeDouble = "System.Double";
        public const string SystemTypeString = "System.String";
        public const string SystemTypeDatetime = "System.DateTime";
        public const string SystemTypeUri = "System.Uri";
        public const string SystemTypeBool = "System.Boolean";
    }
}

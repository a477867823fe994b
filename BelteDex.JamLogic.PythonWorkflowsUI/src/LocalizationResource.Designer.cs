namespace BelteDex.JamLogic.PythonWorkflowsUI {

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class LocalizationResource {

        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("BelteDex.JamLogic.PythonWorkflowsUI.LocalizationResource", typeof(LocalizationResource).Assembly);
                }
                return resourceMan;
            }
        }


        /// <summary>
        /// Looks up a localized string similar to Date and time
        /// </summary>
        public static string DateTime {
            get {
                return ResourceManager.GetString("DateTime");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Exception
        /// </summary>
        public static string Exception {
            get {
                return ResourceManager.GetString("Exception");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Error
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Workflow template editor
        /// </summary>
        public static string WorkflowTemplateEditor {
            get {
                return ResourceManager.GetString("WorkflowTemplateEditor");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Workflow editor
        /// </summary>
        public static string WorkflowEditor {
            get {
                return ResourceManager.GetString("WorkflowEditor");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to New
        /// </summary>
        public static string New {
            get {
                return ResourceManager.GetString("New");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Workflow execution complete.
        /// </summary>
        public static string WorkflowExecutionComplete {
            get {
                return ResourceManager.GetString("WorkflowExecutionComplete");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Workflow
        /// </summary>
        public static string Workflow {
            get {
                return ResourceManager.GetString("Workflow");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Name
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString("Name");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Message
        /// </summary>
        public static string Message {
            get {
                return ResourceManager.GetString("Message");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Folder
        /// </summary>
        public static string Folder {
            get {
                return ResourceManager.GetString("Folder");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Mailing list
        /// </summary>
        public static string MailingList {
            get {
                return ResourceManager.GetString("MailingList");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Cancel
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Actions
        /// </summary>
        public static string Actions {
            get {
                return ResourceManager.GetString("Actions");
            }
        }
    }
}

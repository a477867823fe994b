namespace BelteDex.JamLogic.MultiEngine.Localization {

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class LocalizationResource {

        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("BelteDex.JamLogic.MultiEngine.Localization.LocalizationResource", typeof(LocalizationResource).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Transparent.
        /// </summary>
        internal static string Transparent {
            get {
                return ResourceManager.GetString("Transparent");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Default.
        /// </summary>
        internal static string Default {
            get {
                return ResourceManager.GetString("Default");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to km/h.
        /// </summary>
        internal static string KmH {
            get {
                return ResourceManager.GetString("KmH");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to mph.
        /// </summary>
        internal static string MPH {
            get {
                return ResourceManager.GetString("MPH");
            }
        }
    }
}

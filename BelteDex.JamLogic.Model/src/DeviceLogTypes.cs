using System.Collections.ObjectModel;

namespace BelteDex.JamLogic.Model
{
    /// <summary>
    /// Create an helper class that supplies a lookup mechanism for the device type ID and log type ID.
    /// A collection of Log Type IDs is associated to each device type ID.
    /// </summary>
    public partial class DeviceLogTypes
    {
        #region constructors
        /// <summary>
        /// Static constructor runs once, before first use of the type, so both tables are filled
        /// before any lookup reads them.
        /// </summary>
        static DeviceLogTypes()
        {
                // Device log types load before the default types.
                LoadDevicesTypes();
                LoadDefaultDeviceTypes();
        }
        #endregion
    }
}

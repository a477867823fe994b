using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetReverseGeocodingTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetReverseGeocodingResult : TaskResult
    {
        /// <summary>
        /// Uses TaskType GetAutomaticPositionning. All nullable fields stay null when the lookup
        /// gives no value for them.
        /// </summary>
        public GetReverseGeocodingResult()
        {
            TaskType = TaskType.GetAutomaticPositionning;
        }

        public string Guid { get; set; }

        public string Road { get; set; }

        public double? MilePost { get; set; }

        public DeviceDirection Direction { get; set; }

        public SideOfTheRoad SideOfTheRoad { get; set; }

        public CountrySpeedUnit SpeedUnit { get; set; }

        /// <summary>
        /// Nullable so that a heading of 0 stays apart from one that is unknown.
        /// </summary>
        public ushort? Heading { get; set; }

        public byte? NormalSpeedLimit { get; set; }

        public byte? NbLanes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether some changes have been published.
        /// </summary>
        /// <value><c>true</c> if [published changes]; otherwise, <c>false</c>.</value>
        public bool PublishedChanges { get; set; }
    }
}

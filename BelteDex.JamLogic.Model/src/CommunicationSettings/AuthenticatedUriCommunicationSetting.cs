/*
 * Adds a feedback URI to the URI communication setting and reports its kind as AuthenticatedUri.
 * The setter raises FeedbackUri only when the new string differs by ordinal comparison.
 */
using ProtoBuf;

using System;

using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.CommunicationSettings
{
    using static ChangeType;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class AuthenticatedUriCommunicationSetting
        : UriCommunicationSetting
    {
        private string _feedbackUri;

        /// <summary>
        /// Computed from the class itself, so ProtoIgnore keeps it out of the serialized data.
        /// </summary>
        [ProtoIgnore]
        public override CommunicationType Type => CommunicationType.AuthenticatedUri;

        public string FeedbackUri
        {
            get => _feedbackUri;
            set
            {
                if (string.Equals(_feedbackUri, value, StringComparison.Ordinal))
                    return;
                _feedbackUri = value;
                RaisePropertyChanged(ChangeType.FeedbackUri);
            }
        }
    }
}

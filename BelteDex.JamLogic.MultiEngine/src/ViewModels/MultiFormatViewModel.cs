/*
 * Holds bindable settings for a formatted field: the format type, its subtype, a request string,
 * and editing and enabled flags. Changing FormatType clears Request and picks a default subtype
 * for the new type, so a caller that wants a specific subtype must set SubType after setting
 * FormatType. The other setters notify only on a real change.
 */
using System.ComponentModel;
using BelteDex.JamLogic.MultiEngine.Constants;

namespace BelteDex.JamLogic.MultiEngine.ViewModels
{
    public class MultiFormatViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
	    private void SendPropertyChanged(string propertyName)
        {
		    if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
	    }

        private MultiFormatType _formatType;
        public MultiFormatType FormatType
        {
            get { return _formatType; }
            set
            {
                if (value == _formatType)
                    return;
                _formatType = value;
                // Writing the backing field directly means no Request notification is raised here.
                _request = string.Empty;
                // Types not listed keep their previous subtype. For example, switching from Hour
                // to Countdown sets CountdownDays.
                switch (_formatType)
                {
                    case MultiFormatType.Hour:
                        _subType = MultiFormatSubType.Hour12;
                        break;
                    case MultiFormatType.Date:
                        _subType = MultiFormatSubType.DateDayOfWeek;
                        break;
                    case MultiFormatType.Temperature:
                        _subType = MultiFormatSubType.TemperatureCelsius;
                        break;
                    case MultiFormatType.Radar:
                        _subType = MultiFormatSubType.RadarKmH;
                        break;
                    case MultiFormatType.ServerVariable:
                        _subType = MultiFormatSubType.ServerVariable;
                        break;
                    case MultiFormatType.Countdown:
                        _subType = MultiFormatSubType.CountdownDays;
                        break;
                }
                // Only the FormatType notification is raised, even though Request and SubType may
                // have changed as well.
                SendPropertyChanged("FormatType");
            }
        }

        private string _request = string.Empty;
        public string Request
        {
            get { return _request; }
            set
            {
                if (value == _request)
                    return;
                _request = value;
                SendPropertyChanged("Request");
            }
        }

        /// <summary>
        /// This starts as Hour12, the same subtype the FormatType setter assigns for Hour.
        /// </summary>
        private MultiFormatSubType _subType = MultiFormatSubType.Hour12;

        public MultiFormatSubType SubType
        {
            get { return _subType; }
            set
            {
                if (value == _subType)
                    return;
                _subType = value;
                SendPropertyChanged("SubType");
            }
        }

        private bool _isEditing;
        public bool IsEditing
        {
            get { return _isEditing; }
            set
            {
                if (value == _isEditing)
                    return;
                _isEditing = value;
                SendPropertyChanged("IsEditing");
            }
        }

        /// <summary>
        /// The field is enabled until a caller turns it off.
        /// </summary>
        private bool _isEnabled = true;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (value == _isEnabled)
                    return;
                _isEnabled = value;
                SendPropertyChanged("IsEnabled");
            }
        }
    }
}

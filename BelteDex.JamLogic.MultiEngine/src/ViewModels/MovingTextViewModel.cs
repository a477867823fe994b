/*
 * Holds bindable settings for moving text: its type, direction, rate, editing state and whether
 * the line is moving. Each setter raises PropertyChanged under the property's own name only when
 * the value changes. A static table lists ten preset rates from 0.1 to 1.0.
 */
using System;
using System.ComponentModel;
using BelteDex.JamLogic.MultiEngine.Constants;

namespace BelteDex.JamLogic.MultiEngine.ViewModels
{
    public class MovingTextViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
	    private void SendPropertyChanged(string propertyName)
        {
		    if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
	    }

        private MovingTextType _type;
        public MovingTextType Type
        {
            get { return _type; }
            set
            {
                if (value == _type)
                    return;
                _type = value;
                SendPropertyChanged("Type");
            }
        }

        private MovingTextDirection _direction;
        public MovingTextDirection Direction
        {
            get { return _direction; }
            set
            {
                if (value == _direction)
                    return;
                _direction = value;
                SendPropertyChanged("Direction");
            }
        }

        /// <summary>
        /// The starting rate of 0.1 equals the first entry of RateValues.
        /// </summary>
        private double _rate = 0.1;

        public static double[] RateValues;
        static MovingTextViewModel()
        {
            lock (typeof (MovingTextViewModel))
            {
                RateValues = new double[10];
                for (int i = 0; i < 10; i++)
                {
                    // Rounding to one decimal removes floating-point noise. For example, 3 * 0.1
                    // evaluates to 0.30000000000000004 and is stored as 0.3, so the table holds
                    // exactly 0.1, 0.2 and so on up to 1.0.
                    RateValues[i] = Math.Round((i+1)* 0.1, 1);
                }
            }
        }

        public double Rate
        {
            get { return _rate; }
            set
            {
                // A difference below double.Epsilon, the smallest positive double, counts as no
                // change, so in practice only an exact repeat is ignored. The setter accepts any
                // value, not just those in RateValues.
                if (Math.Abs(value - _rate) < double.Epsilon)
                    return;
                _rate = value;
                SendPropertyChanged("Rate");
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

        private bool _lineIsMoving;
        public bool LineIsMoving
        {
            get { return _lineIsMoving; }
            set
            {
                if (value == _lineIsMoving)
                    return;
                _lineIsMoving = value;
                SendPropertyChanged("LineIsMoving");
            }
        }
    }
}

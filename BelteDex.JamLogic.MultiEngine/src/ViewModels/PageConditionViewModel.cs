/*
 * Holds the editable settings of one page condition (its type, a speed range with unit, and an I/O
 * value) and tells bound views when each changes. Every notifying property setter returns early
 * when the new value equals the stored one; otherwise it stores the value and raises
 * PropertyChanged through SendPropertyChanged. A static, lazily built list pairs each speed unit
 * with its localized label and is shared by all instances.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using BelteDex.JamLogic.MultiEngine.Constants;

#endregion

namespace BelteDex.JamLogic.MultiEngine.ViewModels {
  public class PageConditionViewModel : INotifyPropertyChanged {
    private static readonly object SyncRoot = new object();
    private static ReadOnlyCollection<KeyValuePair<SpeedUnitType, string>> _speedUnitTypes;
    private bool _isEditing;
    private PageConditionType _type;
    private SpeedUnitType _speedUnit;
    private int _minSpeed;
    /// <summary>
    /// A new instance starts with the range 0 to 200, since _minSpeed defaults to 0.
    /// </summary>
    private int _maxSpeed = 200;
    private IoValueType _ioValueType;
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises nothing when no handler is subscribed, so setting a property with no bound view only
    /// stores the value. The name passed must match the property name exactly, or listeners will
    /// not refresh that property.
    /// </summary>
    private void SendPropertyChanged(string propertyName) {
      if (PropertyChanged != null) {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    public PageConditionType Type {
      get { return _type; }
      set {
        if (value == _type) {
          return;
        }
        _type = value;
        SendPropertyChanged("Type");
      }
    }

    public bool IsEditing {
      get { return _isEditing; }
      set {
        if (value == _isEditing) {
          return;
        }
        _isEditing = value;
        SendPropertyChanged("IsEditing");
      }
    }

    public SpeedUnitType SpeedUnit {
      get { return _speedUnit; }
      set {
        if (value == _speedUnit) {
          return;
        }
        _speedUnit = value;
        SendPropertyChanged("SpeedUnit");
      }
    }

    /// <summary>
    /// Unlike MinSpeed, these bounds raise no change notification, so a bound view will not see
    /// updates to them.
    /// </summary>
    public int ValidMinSpeed { get; set; }

    public int MinSpeed {
      get { return _minSpeed; }
      set {
        if (value == _minSpeed) {
          return;
        }
        _minSpeed = value;
        SendPropertyChanged("MinSpeed");
      }
    }

    public int ValidMaxSpeed { get; set; }

    public int MaxSpeed {
      get { return _maxSpeed; }
      set {
        if (value == _maxSpeed) {
          return;
        }
        _maxSpeed = value;
        SendPropertyChanged("MaxSpeed");
      }
    }

    public IoValueType IoValue {
      get { return _ioValueType; }
      set {
        if (value == _ioValueType) {
          return;
        }
        _ioValueType = value;
        SendPropertyChanged("IoValue");
      }
    }

    /// <summary>
    /// Once the list is built, later calls return the cached collection without taking the lock.
    /// </summary>
    public static ReadOnlyCollection<KeyValuePair<SpeedUnitType, string>> SpeedUnitTypes {
      get {
        if (_speedUnitTypes != null) {
          return _speedUnitTypes;
        }
        lock (SyncRoot) {
          _speedUnitTypes = new ReadOnlyCollection<KeyValuePair<SpeedUnitType, string>>(
            new List<KeyValuePair<SpeedUnitType, string>>
            {
              new KeyValuePair<SpeedUnitType, string>(
                SpeedUnitType.KmH,
                Localization.LocalizationResource.KmH),
              new KeyValuePair<SpeedUnitType, string>(
                SpeedUnitType.Mph,
                Localization.LocalizationResource.MPH),
            });
          return _speedUnitTypes;
        }
      }
    }
  }
}

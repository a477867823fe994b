/*
 * Weather-station communication setting whose Station and Location are unserialized views over one
 * stored string, StationLocation, laid out as "station;location". Setting either view rebuilds
 * that string from the new value and the other view's current value. The StationLocation setter
 * then notifies all three names, so bindings on any view refresh. Product and Issuer are
 * independent notifying strings.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.CommunicationSettings;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[Revision("EPM", "1")]
[Revision("EPM", "2")]
public sealed class WeatherStationCommunicationSetting : CommunicationSetting
{
    private string mProduct;
    private string mStationLocation;
    private string mIssuer;

    public WeatherStationCommunicationSetting() : base()
    {
    }

    [ProtoIgnore]
    public override CommunicationType Type => CommunicationType.WeatherStation;

    [Revision("For209", "1")]
    [ProtoIgnore]
    public string Station
    {
        get
        {
            if (StationLocation == null)
                return string.Empty;
            // Only exactly two parts count: "S;L" gives Station "S", while "S" or "A;B;C" give
            // empty for both views.
            string[] values = StationLocation.Split(';');
            if (values.Length != 2)
                return string.Empty;
            return values[0];
        }
        set
        {
            // Compared against the parsed view, so a malformed StationLocation reads as empty and
            // assigning empty changes nothing.
            if (Station == value)
                return;
            // With Location "L", setting Station "S" stores "S;L"; if StationLocation was null it
            // becomes "S;". A value that itself contains ';' yields three parts, after which both
            // views read empty.
            string concat = String.Format("{0};{1}", value, Location);
            if (StationLocation != concat)
                StationLocation = concat;
            // Also raised inside the StationLocation setter, so one assignment can notify Station
            // twice.
            OnPropertyChanged(nameof(Station));
        }
    }

    [Revision("For210", "1")]
    [Revision("For223", "2")]
    [ProtoIgnore]
    public string Location
    {
        get
        {
            if (StationLocation == null)
                return string.Empty;
            string[] values = StationLocation.Split(';');
            if (values.Length != 2)
                return string.Empty;
            return values[1];
        }
        set
        {
            if (Location == value)
                return;
            // Mirrors Station: with Station "S", setting Location "L" stores "S;L".
            string concat = String.Format("{0};{1}", Station, value);
            if (StationLocation != concat)
                StationLocation = concat;
            OnPropertyChanged(nameof(Location));
        }
    }

    [Revision("For224", "1")]
    public string Product
    {
        get => mProduct;
        set
        {
            if (Equals(mProduct, value))
                return;
            mProduct = value;
            OnPropertyChanged(nameof(Product));
        }
    }

    [Revision("For235", "1")]
    public string StationLocation
    {
        get => mStationLocation;
        set
        {
            if (Equals(mStationLocation, value))
                return;
            mStationLocation = value;
            // Derived views are notified first because they change whenever the combined string
            // does.
            OnPropertyChanged(nameof(Station));
            OnPropertyChanged(nameof(Location));
            OnPropertyChanged(nameof(StationLocation));
        }
    }

    [Revision("For236", "1")]
    public string Issuer
    {
        get => mIssuer;
        set
        {
            if (Equals(mIssuer, value))
                return;
            mIssuer = value;
            OnPropertyChanged(nameof(Issuer));
        }
    }
}

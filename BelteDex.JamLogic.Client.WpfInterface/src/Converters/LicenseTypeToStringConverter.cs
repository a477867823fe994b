using System;
using System.Globalization;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters;

/// <summary>
/// Provides a value converter that transforms a <see cref="LicenseType"/> enumeration representing a license feature
/// to its corresponding localized string constant.
/// </summary>
public class LicenseTypeToStringConverter : IValueConverter
{
    /// <summary>
    /// Converts a <see cref="LicenseType"/> value to its corresponding localized license feature string.
    /// </summary>
    /// <param name="value">The license type enumeration to convert. Expected to be a <see cref="LicenseType"/>.</param>
    /// <param name="targetType">The target type for the conversion. Not used.</param>
    /// <param name="parameter">An optional parameter for the converter. Not used.</param>
    /// <param name="culture">The culture information. Not used.</param>
    /// <returns>
    /// A string representing the localized license feature name.
    /// Returns string.Empty if the license type is not recognized.
    /// </returns>
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        string result;
        // The null-forgiving cast throws NullReferenceException for null and InvalidCastException
        // for a non-LicenseType input. It does not fall through to the default case.
        switch ((LicenseType)value!)
        {
            case LicenseType.AlertLowSpeed:
                result = LocalizationResource.LicenseType_Alert_LowSpeed;
                break;
            case LicenseType.AlertCommunicationLoss:
                result = LocalizationResource.LicenseType_Alert_CommunicationLoss;
                break;
            case LicenseType.AlertGeoFence:
                result = LocalizationResource.LicenseType_Alert_GeoFence;
                break;
            case LicenseType.AutomateActivateMsg:
                result = LocalizationResource.LicenseType_Automate_ActMsg;
                break;
            case LicenseType.AlertDefectivePixel:
                result = LocalizationResource.LicenseType_Alert_DefectivePixel;
                break;
            case LicenseType.AdvancedPushFeatures:
                result = LocalizationResource.LicenseType_Push_Advanced;
                break;
            // License types without a case here, including ones added to the enum later, show as
            // blank text rather than an error.
            default:
                result = string.Empty;
                break;
        }

        return result;
    }

    /// <summary>
    /// Converts a string with a license feature back to a license type value.
    /// </summary>
    /// <param name="value">The license feature string to convert. Expected to be a string.</param>
    /// <param name="targetType">The target type for the conversion. Not used.</param>
    /// <param name="parameter">An optional parameter for the converter. Not used.</param>
    /// <param name="culture">The culture information. Not used.</param>
    /// <returns>Always throws <see cref="NotImplementedException"/>.</returns>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}

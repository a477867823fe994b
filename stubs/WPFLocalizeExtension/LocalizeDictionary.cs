// Plain stand-in for the WPFLocalizeExtension package (not served): only the members this
// repository calls (005 ApplicationService sets the culture). No XAML here uses its markup
// extension, so the dictionary only holds the culture the application chose.
using System.Globalization;

namespace WPFLocalizeExtension.Engine;

public class LocalizeDictionary
{
    private LocalizeDictionary()
    {
    }

    public static LocalizeDictionary Instance { get; } = new();

    public CultureInfo Culture { get; set; } = CultureInfo.CurrentUICulture;
}

using System.Windows;

// Default styles of the controls are in Themes/Generic.xaml of this assembly; there are no
// per-theme dictionaries.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

/*
 * Declares a factory returning a WPF IValueConverter selected by a name string.
 */
using System.Windows.Data;

namespace BelteDex.JamLogic.Client.WpfInterface.Infrastructure
{
    public interface IValueConverterFactory
    {
        IValueConverter Create(string converterName);
    }
}

/*
 * A concrete list type for declaring RelayedCommandBinding entries in XAML.
 */
using System.Collections.Generic;

namespace BelteDex.JamLogic.Client.WpfInterface.Behaviors
{
    public class RelayedCommandBindingCollection : List<RelayedCommandBinding>
    {
    }
}

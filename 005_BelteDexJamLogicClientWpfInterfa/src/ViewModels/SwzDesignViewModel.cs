using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The smart-work-zone design of SwzDesignWindow. Declared for the presenter contract
    /// (SwzDesignProgramsArgs names its program sets); its members come with the window (issue 12).
    /// </summary>
    public partial class SwzDesignViewModel : ReactiveObject, IViewModel
    {
        public IWindow Window { get; set; }

        /// <summary>
        /// One program set of the design, edited in SwzDesignProgramsWindow.
        /// </summary>
        public partial class ProgramSetViewModel : ReactiveObject
        {
        }
    }
}

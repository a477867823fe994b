/*
 * Declares application-level operations: initialize, quit, a communication test with an IWindow
 * owner and an asynchronous update check. It also declares settings such as servers, last login
 * and language, plus the Velopack update objects.
 */
using System.Collections.Specialized;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Velopack;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;

namespace BelteDex.JamLogic.Client.WpfInterface.Services.Interfaces
{
    public interface IApplicationService
    {
        void Initialize();
        void Quit();
        void CommTest(IWindow owner);
        Task CheckForUpdate();
        StringCollection Servers { get; }
        bool AutoChooseServer { get; }
        string LastSelectedServer { get; set; }
        string LastLogin { get; set; }
        string LastUserLanguage { get; set; }
        bool LastCompatibilityMode { get; set; }
        bool UseNetNamedPipes { get; }
        bool ShowToolbar { get; set; }
        int SelectedFolder { get; set; }
        UpdateManager UpdateManager { get; set; }
        UpdateInfo UpdateInfo { get; set; }
        /// <summary>
        /// An Rx Subject, so subscribers receive each int value pushed to it through OnNext.
        /// </summary>
        Subject<int> UpdateProgress { get; set; }
    }
}

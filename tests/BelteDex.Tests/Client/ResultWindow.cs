using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;

namespace BelteDex.Tests.Client
{
    /// <summary>
    /// A window for view models under test: it keeps the result they set and shows nothing.
    /// </summary>
    public sealed class ResultWindow : IWindow
    {
        public bool? Result { get; set; }
        public void CloseWindow() { }
        public void ShowModeless() { }
        public void ShowModalWindow() { }
        public bool? ShowModal() => Result;
        public bool? ShowFullModal() => Result;
        public object GetDataContext() => null;
    }
}

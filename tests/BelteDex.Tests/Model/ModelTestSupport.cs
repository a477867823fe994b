using System.Globalization;
using System.Reflection;
using BelteDex.JamLogic.Model.Translator;

namespace BelteDex.Tests.Model
{
    internal static class ModelTestSupport
    {
        // The model's texts live in its internal resource class; tests read them by key so they
        // do not depend on the wording.
        public static string Text(string key) =>
            (string)typeof(EnumTranslator).Assembly.GetType("BelteDex.JamLogic.Model.LocalizationResource")!
                .GetProperty(key, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)!.GetValue(null)!;

        // Runs body with the current culture set to name, then restores it.
        public static void InCulture(string name, Action body)
        {
            var saved = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(name);
            try { body(); }
            finally { CultureInfo.CurrentCulture = saved; }
        }
    }
}

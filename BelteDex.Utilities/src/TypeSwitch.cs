using System;

namespace BelteDex.Utilities
{
    /// <summary>
    /// Runs the first case whose type the value is an instance of. A null value, or a value no
    /// case accepts, runs nothing.
    /// </summary>
    public static class TypeSwitch
    {
        public class CaseInfo
        {
            public Type Target { get; set; }

            public Action<object> Action { get; set; }
        }

        public static void Do(object source, params CaseInfo[] cases)
        {
            if (source == null)
            {
                return;
            }

            foreach (var entry in cases)
            {
                // IsInstanceOfType also accepts a boxed T for a Nullable<T> case.
                if (entry.Target.IsInstanceOfType(source))
                {
                    entry.Action(source);
                    return;
                }
            }
        }

        public static CaseInfo Case<T>(Action<T> action)
        {
            return new CaseInfo
            {
                Target = typeof(T),
                Action = x => action((T)x)
            };
        }
    }
}

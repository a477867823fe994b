using System;

namespace BelteDex
{
    /// <summary>
    /// Marks an enum member whose name and value are stored or sent, so it must keep both.
    /// In the root namespace, so the enum files see it without a using directive.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class PreserveEnumAttribute : Attribute
    {
    }
}

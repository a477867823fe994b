using System;

namespace BelteDex.Utilities
{
    /// <summary>
    /// Records a revision of a class or member: the change it came with and its number there.
    /// A class may carry several.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class RevisionAttribute : Attribute
    {
        public RevisionAttribute(string name, string revision)
        {
            Name = name;
            Revision = revision;
        }

        public string Name { get; }

        public string Revision { get; }
    }
}

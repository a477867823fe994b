namespace BelteDex.Utilities.Converters
{
    /// <summary>
    /// Base of a family of message types whose subtypes are declared on T itself (for example
    /// with ProtoInclude); it adds no members.
    /// </summary>
    public abstract class ManageKnownType<T>
        where T : ManageKnownType<T>
    {
    }
}

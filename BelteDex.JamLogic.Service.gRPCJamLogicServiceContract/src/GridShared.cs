using ProtoBuf;
using System.Collections.Generic;

// The grid library's query and page types that this contract names. That library is not
// available here, so they are written as plain messages with the members the contract carries.
namespace GridShared.Utility
{
    /// <summary>
    /// The grid's query string (sort, filter, paging keys and their values). As a dictionary,
    /// protobuf-net writes it as a map of key/value entries.
    /// </summary>
    public class QueryDictionary<T> : Dictionary<string, T>
    {
    }

    /// <summary>
    /// One page of grid rows. It must be a protobuf contract: a top-level message that is not
    /// serialisable makes creating the client proxy fail for every operation.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ItemsDTO<T>
    {
        public IEnumerable<T> Items { get; set; } = new List<T>();
    }
}

/*
 * Reads an object's fields from a BinaryReader, given a format version number.
 */
using System.IO;

namespace BelteDex.JamLogic.Model.VIP16;
public interface IVip16Deserializable
{
    void Deserialize(BinaryReader r, float version);
}

/*
 * Writes an object's fields to a BinaryWriter for a given format version number.
 */
using System.IO;

namespace BelteDex.JamLogic.Model.VIP16;
public interface IVip16Serializable
{
    void Serialize(BinaryWriter w, float version);
}

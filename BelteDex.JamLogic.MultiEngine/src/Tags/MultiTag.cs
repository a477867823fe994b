/*
 * Root of every tag type. It records the tag type given at construction and offers a Format that
 * writes nothing unless a subclass overrides it.
 */
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public abstract class MultiTag
	{
		protected MultiTag(MultiTagTypes tagType)
		{
			TagType = tagType;
		}
		public MultiTagTypes TagType { get; private set; }
		public virtual void Format(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff)
		{
		}
	}
}

/*
 * Base manufacturer-specific tag, written as ms with its Id and, when String is not empty, the
 * String as well. Id 7 with "X" gives "[ms7,X]", and an empty String gives "[ms7]". Subclasses
 * pass their own tag type to the constructor and override Format.
 */
using System;
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class MultiManufacturerString : MultiTag
	{
		public MultiManufacturerString() : this(MultiTagTypes.ManufacturerString)
		{
		
		}
		public MultiManufacturerString(MultiTagTypes tagType) : base(tagType)
		{
			Id = 0;
			String = "";
		}

		public int Id { get; set; }
		public string String { get; set; }

		public override void Format(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff)
		{
			if (String.Length > 0)
			{
				sb.AppendFormat("[ms{0},{1}]", Id, String);
			}
			else
			{
				sb.AppendFormat("[ms{0}]", Id);
			}
		}
	}
}

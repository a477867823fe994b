/*
 * Manufacturer-specific tag used as line content, so it takes MultiContent's attribute and flash
 * handling around it. FormatContent writes the same ms syntax as MultiManufacturerString.
 */
using System;
using System.Text;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class MultiManufacturerStringElement : MultiContent
	{
		
		public MultiManufacturerStringElement() : this(MultiTagTypes.ManufacturerString)
		{
		
		}
		public MultiManufacturerStringElement(MultiTagTypes tagType) : base(tagType)
		{
			Id = 0;
			OutputMode = OutputMode.Client;
		}

		public int Id { get; set; }
		private string _string = "";
		/// <summary>
		/// String is virtual so a subclass can supply the text itself. FormatContent reads it
		/// through the property rather than the field.
		/// </summary>
		public virtual string String { get { return _string; } set { _string = value; } }
		public OutputMode OutputMode { get; set; }

		public override void FormatContent(StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag)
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

/*
 * A manufacturer tag that carries a server variable query. String is the escaped form, with
 * brackets doubled. Setting String undoubles the brackets and strips leading q or Q characters, so
 * "q[[x]]" stores "[x]" and reads back as "[[x]]". In Client output mode the tag is written as
 * [ms<Id>,Q<query>] with brackets doubled; any other mode appends String.
 */
using System;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.MultiEngine.Constants;

namespace BelteDex.JamLogic.MultiEngine.Tags
{
	public class ServerVariableManufacturerString : MultiManufacturerStringElement
	{
		public string Query { get; set; }

		public override string String
		{
			get
			{
                return Query.Replace("[", "[[").Replace("]", "]]");
			}
			set
			{
				Query = value.Replace("[[", "[").Replace("]]", "]");
                // Removes every leading q, so "qqA" becomes "A".
                while (Query.Length > 0 && Char.ToLower(Query [0]) == 'q')
                    Query = Query.Substring(1);

			}
		}
		public ServerVariableManufacturerString ()
			: base(MultiTagTypes.ServerVariableManufacturerString)
		{
			Id = 31;
			Query = String.Empty;
		}

		public override void Format(System.Text.StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag, ref uint monochromeColorOn, ref uint monochromeColorOff)
		{
			// The colour arguments and the monochrome refs are ignored.
			FormatContent(sb, colorScheme, useHexCharTag);
		}
		public override void FormatContent(System.Text.StringBuilder sb, DmsColorScheme colorScheme, bool useHexCharTag)
		{
			switch (OutputMode)
			{
				case OutputMode.Client:
                    sb.AppendFormat("[ms{0},Q{1}]", Id, Query.Replace("[", "[[").Replace("]", "]]"));			
					break;
				default:
					sb.Append(String);
					break;

			}

		}
	}
}

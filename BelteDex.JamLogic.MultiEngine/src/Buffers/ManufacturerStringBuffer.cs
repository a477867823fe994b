/*
 * Draws a fixed placeholder for a manufacturer tag. The constructor chooses the text once from the
 * tag's runtime type: "Q?" for a server variable, "TT" for travel time, and "25" for anything
 * else, including null. Because the text never changes, UpdateField draws it on the first call
 * only.
 */
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.MultiEngine.Tags;

namespace BelteDex.JamLogic.MultiEngine.Buffers
{
	public class ManufacturerStringBuffer : FieldBuffer
	{
		private readonly string _str = string.Empty;
		public ManufacturerStringBuffer(int x, int y, Matrix matrix, int font, int spacing, uint foreground, uint background, bool startWithSpacing, MultiManufacturerStringElement manufacturerString, JustificationLine justification)
			: base(x, y, matrix, font, spacing, foreground, background, startWithSpacing, justification)
		{
			if (manufacturerString is ServerVariableManufacturerString)
				_str = "Q?";
			else if (manufacturerString is TravelTimeManufacturerString)
				_str = "TT";
			else
				_str = "25";
		}

		protected override string GetFieldString()
		{
			return _str;
		}
	}
}

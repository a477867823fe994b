/*
 * Renders a changing text field into a Matrix. Subclasses supply the text through GetFieldString,
 * and UpdateField redraws only when that text differs from the last text drawn. The text width is
 * summed per character for the font, spacing between characters is added, and the text is then
 * drawn right to left from an end position chosen by the justification. Matrix, Font and the
 * colours are public fields, so the values they hold at draw time are the ones used.
 */
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.MultiEngine.Tags;

namespace BelteDex.JamLogic.MultiEngine.Buffers
{
	public abstract class FieldBuffer
	{
		public int X;
		public int Y;
		public int Font;
		public int Spacing;
		public uint Foreground;
		public uint Background;
		public Matrix Matrix;

		/// <summary>
		/// Because this starts empty, an empty string on the first UpdateField returns at once and
		/// leaves the matrix unfilled.
		/// </summary>
		private string _oldString = string.Empty;
		private readonly bool _startWithSpacing;
		private readonly JustificationLine _justification = JustificationLine.LminmajRmaj;

		protected FieldBuffer(int x, int y, Matrix matrix, int font, int spacing, uint foreground, uint background, bool startWithSpacing, JustificationLine justification)
		{
			X = x;
			Y = y;
			Font = font;
			Spacing = spacing;
			Foreground = foreground;
			Background = background;
			Matrix = matrix;
			_startWithSpacing = startWithSpacing;
			_justification = justification;
		}

		protected abstract string GetFieldString();

		public  void UpdateField()
		{
			var str = GetFieldString();
			if (str == _oldString)
				return;
			_oldString = str;
			Matrix.FillMatrix(Background == 0 ? Background : Background);

			// Example: three characters 5 wide each, with Spacing 1 and no leading spacing, give
			// 15 + 1*2 = 17.
			var strLength = 0;
			foreach (var c in str)
			{
				// The namespace qualification calls the static GetCharWidth on the Matrix type
				// rather than going through the Matrix field.
				strLength += MultiEngine.Matrix.GetCharWidth(Font, c);
			}
			if (_startWithSpacing)
				strLength += Spacing*str.Length;
			else
				strLength += Spacing*(str.Length - 1);

			var outPos = 0;

			switch (_justification)
			{
				case JustificationLine.LmajRmaj:
				case JustificationLine.LminmajRmaj:
				case JustificationLine.LminRmin:
					// This puts the text's right end so the text is centred: Width 40 and
					// strLength 17 give 40 - 23/2 = 40 - 11 = 29, so the text spans 12 to 29.
					outPos = Matrix.Width-((Matrix.Width-strLength)/2);
					break;
				case JustificationLine.RmajLmaj:
					outPos=strLength;
					break;
				case JustificationLine.RminRmaj:
					outPos = Matrix.Width;
					break;
			}

			// Each character moves the running end position left by its own width before it is
			// drawn, so outPos finishes at the text's left edge.
			for (var i = str.Length; i > 0; i--)
			{
				var c = str[i - 1];
				outPos -= MultiEngine.Matrix.GetCharWidth(Font, c);
				Matrix.DrawChar(outPos, 0, Font, c, Foreground, Background);
				if (_startWithSpacing || (i > 0))
					outPos -= Spacing;
			}
		}
	}
}

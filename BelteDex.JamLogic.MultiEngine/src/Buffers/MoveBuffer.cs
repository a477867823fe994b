/*
 * Carries the settings of one moving-text region: position, target matrix, direction, flash on and
 * off timing, font, step, rate, character spacing, movement type, width and delay. It has no logic
 * of its own. The constructor sets every value, and the values can be changed afterwards because
 * they are public fields.
 */
using BelteDex.JamLogic.MultiEngine.Constants;

namespace BelteDex.JamLogic.MultiEngine.Buffers
{
	public class MoveBuffer
	{
        public int X;
		public int Y;
		public MovingTextDirection Direction;
		public bool FlashOnFirst;
		public int FlashOff;
		public int FlashOn;
		public int Font;
		public int Move;
		public int Rate;
		public int Spacing;
		public MovingTextType Type;
		public int Width;
		public Matrix Matrix;

		public int Delay = 0;
		
		public MoveBuffer(int x, int y, Matrix matrix,
						   MovingTextDirection direction,
						   bool flashOnFirst,
						   int flashOn,
						   int flashOff,
						   int font,
						   int move,
						   int rate,
						   int spacing,
						   MovingTextType type,
						   int width,
                           int delay)
		{
			X = x;
			Y = y;
			Matrix = matrix;
			Direction = direction;
			FlashOnFirst = flashOnFirst;
			FlashOff = flashOff;
			FlashOn = flashOn;
			Font = font;
			Move = move;
			Rate = rate;
			Spacing = spacing;
			Type = type;
			Width = width;

            Delay = delay;
		}
	}
}

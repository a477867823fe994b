/*
 * Pairs a glyph's width with its bitmap bytes, as built by FontBuffer.GetCharacter.
 */
namespace BelteDex.JamLogic.MultiEngine.Buffers
{
	public class CharBuffer
	{
        public CharBuffer(int width, byte[] charMatrix)
		{
			Width = width;
			CharMatrix = charMatrix;
		}

		public int Width { get; private set; }
		public byte[] CharMatrix { get; private set; }
	}
}

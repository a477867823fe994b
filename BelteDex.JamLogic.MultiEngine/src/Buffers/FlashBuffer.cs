/*
 * Holds the position, flash timing and matrix of a flashing region. When an OriginFieldBuffer is
 * attached, UpdateField refreshes that field, copies its matrix data into this Matrix and returns
 * false. With no origin it does nothing and returns true.
 */
namespace BelteDex.JamLogic.MultiEngine.Buffers
{
	public class FlashBuffer
	{
		public int X;
		public int Y;
		public bool FlashOnFirst;
		public int FlashOn;
		public int FlashOff;
		public Matrix Matrix;
		public uint[] OffMatrix;
		public FieldBuffer OriginFieldBuffer;


		public FlashBuffer(int x, int y, bool flashOnFirst, int flashOn, int flashOff, Matrix matrix, uint[] offMatrix)
		{
			X = x;
			Y = y;
			FlashOnFirst = flashOnFirst;
			FlashOn = flashOn;
			FlashOff = flashOff;
			Matrix = matrix;
			OffMatrix = offMatrix;
		}

		public bool UpdateField()
		{
			if (OriginFieldBuffer != null)
			{
				OriginFieldBuffer.UpdateField();
				Matrix.CopyMatrix(OriginFieldBuffer.Matrix.DataMatrix);
				return false;
			}
			return true;
		}
		
	}
}

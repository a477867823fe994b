/*
 * Holds a row-major grid of 32-bit pixel values for a sign face and renders paged sign content
 * into it. DrawMulti walks a page's special elements and lines, paints everything static into the
 * StaticLayer matrix, and records caret positions plus flashing, moving and live-field buffers in
 * the Vec lists. DrawForTime then rebuilds this matrix for a given elapsed time by copying the
 * StaticLayer and overlaying each buffer in turn, so DrawMulti must run first. The static helpers
 * measure fonts, lines and pages, and the copy, fill, mirror and blit methods work on raw arrays
 * indexed as y * width + x, where 0 usually means an empty pixel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.MultiEngine.Buffers;
using BelteDex.JamLogic.MultiEngine.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.MultiEngine.Tags;
using BelteDex.Imaging;

namespace BelteDex.JamLogic.MultiEngine
{
    /// <summary>
    /// Each instance owns its DataMatrix. A second Matrix in StaticLayer holds the drawing that
    /// does not depend on time, and the Vec lists hold the parts that do: DrawMulti fills them and
    /// DrawForTime consumes them.
    /// </summary>
    public class Matrix
    {
		/// <summary>
		/// Only Clone uses this constructor, and its object initializer then sets the dimensions,
		/// parameters and pixel array; here TooBig and VecFields just get starting values.
		/// </summary>
		private Matrix()
		{
			TooBig = MatrixDrawingOverflow.None;
			VecFields = new List<FieldBuffer>();
		}

        /// <summary>
        /// Size is width times height, and DataMatrix starts as all zeros. PageTimeOn is
        /// parameters.PageOnTime times 100, the same scale that DrawForTime compares against its
        /// milliseconds argument, so parameters must not be null. PageTimeOff stays 0 until
        /// DrawMulti sets it.
        /// </summary>
        public Matrix(Int32 width, Int32 height, BelteDex.JamLogic.Model.MultiParameters parameters)
        {
            TooBig = MatrixDrawingOverflow.None;
            VecFields = new List<FieldBuffer>();
            this.Width = width;
            this.Height = height;
            this.Size = this.Width * this.Height;
            this.Parameters = parameters;
            this.PageTimeOn = this.Parameters.PageOnTime * 100;
            this.DataMatrix = new UInt32[this.Size];
        }

        /// <summary>
        /// Gives an independent pixel copy. DataMatrix and the StaticLayer pixels are copied cell
        /// by cell, while the Vec and caret lists become new lists that hold the same buffer
        /// objects, and Parameters is shared. The source must already have a StaticLayer, because
        /// its DataMatrix is read.
        /// </summary>
        public Matrix Clone()
        {
            var clone =
                new Matrix
                {
                    Width = Width,
                    Height = Height,
                    Size = Size,
                    PageTimeOn = PageTimeOn,
                    PageTimeOff = PageTimeOff,
                    TooBig = TooBig,
                    StaticLayer = new Matrix(Width, Height, Parameters), 
                    VecFields = new List<FieldBuffer>(VecFields), 
                    VecMove = new List<MoveBuffer>(VecMove),
                    VecFlash = new List<FlashBuffer>(VecFlash),
                    NbChars = new List<Int32>(NbChars),
                    NbLines = NbLines,
                    CarretXPos = new List<Int32>(CarretXPos),
                    CarretYPos = new List<Int32>(CarretYPos),
                    CarretHeight = new List<Int32>(CarretHeight),
                    Parameters = this.Parameters,
                    DataMatrix = new UInt32[DataMatrix.Length]
                };
            // Both layers share Width and Height, so the whole-array copy fits into the new
            // layer's zeroed array.
            clone.StaticLayer.CopyMatrix(StaticLayer.DataMatrix);
            if(_customGraphics != null){
                clone._customGraphics = new List<byte[]>(_customGraphics);
            }
            // The pixels are copied last, into the array the initializer allocated with the
            // source's length.
            DataMatrix.CopyTo(clone.DataMatrix, 0);
            return clone;
        }

        /// <summary>
        /// DrawMulti creates this layer when it is null, and CopyMatrixToStaticLayer replaces it.
        /// DrawForTime copies it into DataMatrix as the base of every frame.
        /// </summary>
        public Matrix StaticLayer { get; private set; }
    
        /// <summary>
        /// MirrorMatrix with Horizontal reverses the row order, so the top becomes the bottom;
        /// Vertical reverses the columns within each row.
        /// </summary>
        public enum MirrorOrientation
        {
            Horizontal,
            Vertical,
        }

        /// <summary>
        /// Flags are combined with bitwise OR as DrawMulti finds text or graphics larger than the
        /// matrix, and are reset to None at the start of each DrawMulti.
        /// </summary>
        public MatrixDrawingOverflow TooBig { get; private set;
        }

        public Int32 Width { get; private set; }
    
        public Int32 Height { get; private set; }
    
        public Int32 Size { get; private set; }
    
        /// <summary>
        /// Pixels are stored row-major, Size cells long, with column x of row y at index y * Width
        /// + x. The setter is public, so a replacement array must keep that length for the loops
        /// that are bounded by Size.
        /// </summary>
        public UInt32[] DataMatrix { get; set; }
    
        /// <summary>
        /// Time values in DrawMulti multiply the tag or parameter figure by 100, matching the scale
        /// of DrawForTime's milliseconds argument.
        /// </summary>
        public Int32 PageTimeOn { get; private set; }
    
        public Int32 PageTimeOff { get; private set; }
    
        public BelteDex.JamLogic.Model.MultiParameters Parameters { get; set; }

        /// <summary>
        /// Holds one count per drawn line: the number of caret stops that the line's characters,
        /// fields and word spacings produced. GetNbChars reads it.
        /// </summary>
        internal List<Int32> NbChars = new List<Int32>();

        /// <summary>
        /// Number of lines handled by the last DrawMulti call.
        /// </summary>
        internal Int32 NbLines;

        /// <summary>
        /// Caret positions, one entry per caret stop, kept in drawing order. DrawMulti appends to
        /// CarretXPos, CarretYPos and CarretHeight together, so the same index in the three lists
        /// describes one stop.
        /// </summary>
        internal List<Int32> CarretXPos = new List<Int32>();

        internal List<Int32> CarretYPos = new List<Int32>();

        internal List<Int32> CarretHeight = new List<Int32>();

        /// <summary>
        /// Scrolling text strips that DrawMulti records when timing is on; DrawForTime works out
        /// each strip's offset for the elapsed time.
        /// </summary>
        internal List<MoveBuffer> VecMove = new List<MoveBuffer>();

        /// <summary>
        /// Blocks with an on image and an off image; DrawForTime picks one according to the flash
        /// phase.
        /// </summary>
        internal List<FlashBuffer> VecFlash = new List<FlashBuffer>();

        /// <summary>
        /// Live format and manufacturer-string fields, which DrawForTime re-renders with
        /// UpdateField before overlaying them on each frame.
        /// </summary>
        public List<FieldBuffer> VecFields { get; internal set; }

        /// <summary>
        /// For font names containing "Arab", the text goes through two International conversions;
        /// for other fonts it is returned unchanged. Every measuring and drawing path calls this,
        /// so widths are computed on the same converted text that gets drawn.
        /// </summary>
        private static String IntertionalizeString(String fontName, String text)
        {
            if (fontName.Contains("Arab"))
            {
                text = International.AsciiToArabic(text);
                text = International.Arabize(text);
            }
            return text;
        }

        /// <summary>
        /// When this list is set, Clone copies it into a new list; FlushCustomGraphics empties it.
        /// </summary>
        private List<byte[]> _customGraphics;

        /// <summary>
        /// Returns 0 instead of throwing for a line index at or past the recorded line count; for
        /// example, index 3 after a two-line page gives 0.
        /// </summary>
        public Int32 GetNbChars(Int32 lineIndex)
        {
            var nbChars = 0;
            if (lineIndex < NbChars.Count)
            {
                nbChars = NbChars[lineIndex];
            }
            return nbChars;
        }

        /// <summary>
        /// Retrieves a sub-matrix
        /// </summary>
        /// <typeparam name="T">Type of item in the matrix</typeparam>
        /// <param name="source">Source matrix</param>
        /// <param name="sourceWidth">Width of the source matrix</param>
        /// <param name="x">x coordinate</param>
        /// <param name="y">y coordinate</param>
        /// <param name="width">Sub-matrix width</param>
        /// <param name="height">Sub-matrix height</param>
        /// <returns>Sub-matrix</returns>
        public static T[] SubMatrix<T>(
                          T[] source, 
                          Int32 sourceWidth, 
                          Int32 x, 
                          Int32 y, 
                          Int32 width, 
                          Int32 height)
        {
            // The result always has width * height cells. When the requested block runs past the
            // source's right edge, only sourceWidth - x columns per row are copied and the rest
            // keep default(T). Example: sourceWidth 10, x 7 and width 5 copy source columns 7 to 9
            // into result columns 0 to 2, leaving columns 3 and 4 at default.
            Int32 tabelSize = width * height;
            Int32 subWidth;
            T[] subDataMatrix = new T[tabelSize];
            Int32 j = 0;

            if (width <= (sourceWidth - x))
            {
                subWidth = width;
            }
            else
            {
                subWidth = (sourceWidth - x);
            }

            // Source row c maps to result row j, and the j < height test is what stops the loop
            // after height rows. So y + height must not exceed the source's row count, or the read
            // runs past the source array.
            for (Int32 c = y;
                c < (y + height) * sourceWidth && j < height;
                c++, j++)
            {
                for (Int32 i = 0; i < subWidth; i++)
                {
                    subDataMatrix[j * width + i] = 
                        source[c * sourceWidth + x + i];
                }
            }

            return subDataMatrix;
        }

        /// <summary>
        /// Retrieves a sub-matrix
        /// </summary>
        /// <param name="source">Source matrix</param>
        /// <param name="sourceWidth">Width of the source matrix</param>
        /// <param name="x">x coordinate</param>
        /// <param name="y">y coordinate</param>
        /// <param name="width">Sub-matrix width</param>
        /// <param name="height">Sub-matrix height</param>
        /// <returns>Sub-matrix</returns>
        public static UInt32[] SubMatrix(
                           UInt32[] source, 
                           Int32 sourceWidth, 
                           Int32 x,
                           Int32 y, 
                           Int32 width, 
                           Int32 height)
        {
            return SubMatrix<UInt32>(source, sourceWidth, x, y, width, height);
        }

        /// <summary>
        /// Copies the whole argument from index 0 into DataMatrix. The argument must not be longer
        /// than DataMatrix, and a shorter one leaves the tail untouched.
        /// </summary>
        public void CopyMatrix(UInt32[] dataMatrix)
        {
            dataMatrix.CopyTo(DataMatrix, 0);
        }

        /// <summary>
        /// Replaces StaticLayer with a fresh matrix of this size and these parameters, then copies
        /// the argument into it; the previous layer object is dropped rather than overwritten.
        /// </summary>
        public void CopyMatrixToStaticLayer(UInt32[] dataMatrix)
        {
            StaticLayer = new Matrix(Width, Height, Parameters);
            dataMatrix.CopyTo(StaticLayer.DataMatrix, 0);
        }

        /// <summary>
        /// Copies the top-left overlap of a width by height source into this matrix, using each
        /// array's own row stride. Example: a 5x3 source copied into an 8x2 matrix fills rows 0 and
        /// 1, columns 0 to 4.
        /// </summary>
        public void CopyMatrixDifferential(Int32 width, 
                                           Int32 height, 
                                           UInt32[] dataMatrix)
        {
            for (Int32 f = 0; f < height && f < Height; f++)
            {
                for (Int32 c = 0; c < width && c < Width; c++)
                {
                    DataMatrix[f * Width + c] = dataMatrix[f * width + c];
                }
            }
        }

        /// <summary>
        /// Works like CopyMatrixDifferential but lines up the bottom rows. If this matrix is
        /// taller, the source starts lower (offset i); if the source is taller, its top rows are
        /// skipped (offset j). Example: Height 10 and a source height of 4 put source rows 0 to 3
        /// into rows 6 to 9, while Height 4 and a source height of 10 put source rows 6 to 9 into
        /// rows 0 to 3.
        /// </summary>
        public void CopyMatrixDifferentialLow(Int32 width, 
                                              Int32 height, 
                                              UInt32[] dataMatrix)
        {
            Int32 i = 0;
            Int32 j = 0;

            if (Height > height)
            {
                i = Height - height;
            }
            else if (height > Height)
            {
                j = height - Height;
            }

            while ((j < height) && (i < Height))
            {
                for (Int32 c = 0; c < width && c < Width; c++)
                {
                    DataMatrix[i * Width + c] = dataMatrix[j * width + c];
                }
                
                i++;
                j++;
            }
        }

        /// <summary>
        /// The default fill value 0xff000000 is the value that DrawDataMatrix treats like 0 when it
        /// chooses between foreground and background.
        /// </summary>
        public void FillMatrix()
        {
            this.FillMatrix(0xff000000);
        }

        public void FillMatrix(UInt32 value)
        {
            for (Int32 i = 0; i < Size; i++)
            {
                DataMatrix[i] = value;
            }
        }

        /// <summary>
        /// Negative x or y are raised to 0 without reducing width or height, so the block is
        /// shifted rather than cut; the right and bottom edges are clipped at the matrix. Example:
        /// x -2 with width 5 fills columns 0 to 4.
        /// </summary>
        public void FillSubMatrix(Int32 x, 
                                  Int32 y, 
                                  Int32 width, 
                                  Int32 height, 
                                  UInt32 value)
        {
            x = Math.Max(0, x);
            y = Math.Max(0, y);

            for (Int32 f = y; f < (y + height) && f < Height; f++)
            {
                for (Int32 c = x; c < (x + width) && c < Width; c++)
                {
                    DataMatrix[f * Width + c] = value;
                }
            }
        }

        /// <summary>
        /// Each pixel that is exactly 0 becomes color, and every other pixel, including 0xff000000,
        /// becomes 0.
        /// </summary>
        public void InvertMatrix(UInt32 color)
        {
            for (Int32 i = 0; i < Size; i++)
            {
                DataMatrix[i] = DataMatrix[i] == 0 ? color : 0;
            }
        }

        /// <summary>
        /// The parameterless form uses Horizontal, which reverses the row order.
        /// </summary>
        public void MirrorMatrix()
        {
            MirrorMatrix(MirrorOrientation.Horizontal);
        }

        public void MirrorMatrix(MirrorOrientation orientation)
        {
            // Reads come from a copy, so writing a destination row cannot overwrite a source row
            // that has not been read yet.
            UInt32[] copyMatrix = (UInt32[])DataMatrix.Clone();

            if (orientation == MirrorOrientation.Horizontal)
            {
                for (Int32 i = 0; i < Height; i++)
                {
                    for (Int32 j = 0; j < this.Width; j++)
                    {
                        // Row i is written to row Height - 1 - i; with Height 4, row 0 lands at
                        // index 3 * Width + j.
                        DataMatrix[(this.Height - 1) * this.Width - i * this.Width + j] = copyMatrix[i * this.Width + j];
                    }
                }
            }
            else
            {
                for (Int32 i = 0; i < Width; i++)
                {
                    for (Int32 j = 0; j < Height; j++)
                    {
                        // Column i is written to column Width - 1 - i of the same row; with Width
                        // 8, column 2 lands in column 5.
                        DataMatrix[j * this.Width + this.Width - 1 - i] = copyMatrix[j * this.Width + i];
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the top-left overlap of the old content at its old coordinates, and every new cell
        /// gets FillMatrix's default value. Example: a 10x4 matrix resized to 6x5 keeps columns 0
        /// to 5 of rows 0 to 3, and row 4 is filled. Width and Size change before the copy, so the
        /// saved width is needed to read the old rows.
        /// </summary>
        public void ResizeMatrix(Int32 width, Int32 height)
        {
            Int32 widthSaved = Width;
            Int32 heightSavec = Height;
            UInt32[] dataMatrixSaved = (UInt32[])DataMatrix.Clone();

            this.Width = width;
            this.Height = height;
            this.Size = Width * Height;
            DataMatrix = new UInt32[Size];
            this.FillMatrix();

            // The number of columns carried over is the smaller of the old and new widths.
            Int32 realModified = widthSaved <= this.Width ? widthSaved : this.Width;

            for (Int32 f = 0; f < heightSavec && f < Height; f++)
            {
                for (Int32 c = 0; c < realModified; c++)
                {
                    DataMatrix[f * Width + c] = dataMatrixSaved[f * widthSaved + c];
                }
            }
        }

        /// <summary>
        /// Turns a packed bit pattern into one value per pixel through GraphicUtility, then paints
        /// it in the given colours through DrawDataMatrix. Width and height describe the pattern,
        /// not the target area.
        /// </summary>
        public void DrawMatrix(Int32 x, 
                               Int32 y, 
                               Int32 width,
                               Int32 height, 
                               Byte[] bitMatrix,
                               UInt32 foreground, 
                               UInt32 background)
        {
            UInt32[] dataMatrix = GraphicUtility.BitString2UintString(
                                                        width, 
                                                        height, 
                                                        0xff, bitMatrix);

            this.DrawDataMatrix(
                    x, 
                    y, 
                    width, 
                    height, 
                    dataMatrix, foreground, background);
        }

        /// <summary>
        /// Colours a source mask: cells that are neither 0 nor 0xff000000 become foreground, and
        /// the others become background. Negative x or y are raised to 0 while the source still
        /// starts at its own top-left, so the image shifts instead of being cut on those sides; the
        /// right and bottom are clipped to this matrix.
        /// </summary>
        public void DrawDataMatrix(Int32 x, 
                                   Int32 y, 
                                   Int32 width, 
                                   Int32 height, 
                                   UInt32 [] dataMatrix,
                                   UInt32 foreground, 
                                   UInt32 background)
        {
            Int32 baseIndex = 0;
            if (x < 0)
            {
                x = 0;
            }
            
            if (y < 0)
            {
                y = 0;
            }
            
            Int32 index = 0;

            // A start point outside the matrix draws nothing.
            if ((x >= this.Width) || (y >= this.Height))
            {
                return;
            }

            for (Int32 i = y; i < height + y && i < this.Height; i++)
            {
                Int32 k = 0;

                for (Int32 j = x; j < width + x && j < Width; j++)
                {
                    // baseIndex counts source rows and k counts columns within the row, so this is
                    // the source cell for destination column j, row i.
                    index = baseIndex * width + k;

                    // If the source is shorter than width * height, drawing ends at the first
                    // missing cell; index -1 tells the outer loop to stop as well.
                    if (index >= dataMatrix.Length)
                    {
                        index = -1;
                        break;
                    }

                    if (dataMatrix[index] != 0 &&
                        dataMatrix[index] != 0xff000000)
                    {
                        DataMatrix[i * Width + j] = foreground;
                    }
                    else if (background != 0)
                    {
                        // A background of 0 skips this write and leaves the pixel below visible,
                        // so 0 acts as transparent.
                        DataMatrix[i * Width + j] = background;
                    }
                    
                    k++;
                }

                if (index == -1)
                {
                    break;
                }

                baseIndex++;
            }
        }

        /// <summary>
        /// Copies source values as they are, without recolouring. With overlay true, 0 cells are
        /// skipped so the existing pixels show through; with overlay false, every covered cell is
        /// replaced. Clamping and clipping work as in the colour version.
        /// </summary>
        public void DrawDataMatrix(Int32 x, 
                                   Int32 y, 
                                   Int32 width, 
                                   Int32 height, 
                                   UInt32[] dataMatrix, 
                                   Boolean overlay = true)
        {
            Int32 baseIndex = 0;
            
            if (x < 0)
            {
                x = 0;
            }
            
            if (y < 0)
            {
                y = 0;
            }
            
            Int32 index = 0;
            
            if ((x >= this.Width) || (y >= this.Height))
            {
                return;
            }

            for (Int32 i = y; (i < height + y) && (i < this.Height); i++)
            {
                Int32 k = 0;
                
                for (Int32 j = x; j < (width + x) && j < Width; j++)
                {
                    index = baseIndex * width + k;
                    
                    if (index >= this.Size)
                    {
                        index = -1;
                        break;
                    }

                    if (overlay == false || dataMatrix[index] != 0)
                    {
                        DataMatrix[i * Width + j] = dataMatrix[index];
                    }
                    
                    k++;
                }
                
                if (index == -1)
                {
                    break;
                }
                
                baseIndex++;
            }
        }

        /// <summary>
        /// Static version for a raw destination array. It copies every source cell, zeros included,
        /// into dest at (x, y), clips to destWidth and destHeight, and stops early if the source
        /// runs out. Negative x or y are raised to 0 instead of cutting the source.
        /// </summary>
        public static void CopyMatrix(UInt32[] dest,
                                      Int32 destWidth,
                                      Int32 destHeight,
                                      Int32 x,
                                      Int32 y,
                                      Int32 width,
                                      Int32 height,
                                      UInt32[] dataMatrix)
        {
            Int32 baseIndex = 0;
            
            if (x < 0)
            {
                x = 0;
            }
            
            if (y < 0)
            {
                y = 0;
            }

            Int32 index = 0;

            if ((x >= destWidth) || (y >= destHeight))
            {
                return;
            }

            for (Int32 i = y; (i < height + y) && (i < destHeight); i++)
            {
                Int32 k = 0;

                for (Int32 j = x; j < (width + x) && (j < destWidth); j++)
                {
                    index = baseIndex * width + k;

                    if (index >= dataMatrix.Length)
                    {
                        index = -1;
                        break;
                    }

                    dest[i * destWidth + j] = dataMatrix[index];

                    k++;
                }

                if (index == -1)
                {
                    break;
                }

                baseIndex++;
            }
        }

        /// <summary>
        /// Draws a horizontally shifted source into a rectangle of dest. xGap is added to rectX for
        /// the destination column, so source column j lands at rectX + xGap + j. Each loop row
        /// reads source row baseIndex from the top, clipped to rectHeight and destHeight.
        /// </summary>
        public static void DrawMatrixInRect(UInt32[] dest,
                                            Int32 destWidth,
                                            Int32 destHeight,
                                            Int32 rectX,
                                            Int32 rectY,
                                            Int32 rectWidth,
                                            Int32 rectHeight,
                                            Int32 matrixWidth,
                                            Int32 matrixHeight,
                                            Int32 xGap,
                                            UInt32[] dataMatrix,
                                            Boolean overlay = true)
        {
            Int32 baseIndex = 0;
            Int32 x = 0;

            if (rectX < 0)
            {
                rectX = 0;
            }

            if (rectY < 0)
            {
                rectY = 0;
            }

            // Remove gap usage.
            Int32 subSrcMatrixMaxX;
            
            // A negative gap skips the first -xGap source columns, so column -xGap lands at rectX.
            // If the rectangle can hold the whole source, the copy stops at matrixWidth + xGap;
            // otherwise exactly rectWidth columns are copied. Example: xGap -5, rectWidth 40 and
            // matrixWidth 100 copy source columns 5 to 44 into rectangle columns 0 to 39.
            if (xGap < 0)
            {
                x = -xGap;

                if (rectWidth >= matrixWidth)
                {
                    subSrcMatrixMaxX = matrixWidth + xGap;
                }
                else
                {
                    subSrcMatrixMaxX = x + rectWidth;
                }
            }
            else if (xGap == 0)
            {
                // With no gap, as many columns are copied as both the rectangle and the source
                // allow.
                subSrcMatrixMaxX = rectWidth >= matrixWidth ? matrixWidth : rectWidth;
            }
            else
            {
                // A positive gap leaves the first xGap rectangle columns untouched and stops at
                // the rectangle's right edge. Example: xGap 10 and rectWidth 40 copy source
                // columns 0 to 29 into rectangle columns 10 to 39.
                subSrcMatrixMaxX = rectWidth - xGap;
            }

            // Abort if the start point is not in the destination.
            if ((rectX >= destWidth) || (rectY >= destHeight))
            {
                return;
            }

            for (Int32 i = rectY; i < rectHeight + rectY && i < destHeight; i++)
            {
                for (Int32 j = x; j < subSrcMatrixMaxX && j < matrixWidth; j++)
                {
                    // Writes are checked only against the length of the destination array, and
                    // with overlay true any 0 source cell is skipped.
                    if (i * destWidth + j + (rectX + xGap) < dest.Length)
                    {
                        if (overlay == false || dataMatrix[baseIndex * matrixWidth + j] != 0)
                        {
                            dest[i * destWidth + j + (rectX + xGap)] = dataMatrix[baseIndex * matrixWidth + j];
                        }
                    }
                }
                
                baseIndex++;
            }
        }
            
        /// <summary>
        /// Draws a source strip into a rectangle as a loop that wraps around: any part pushed past
        /// one edge reappears at the other. xGap is the scroll offset, positive for Right and
        /// negative otherwise as DrawForTime passes it. The work is split into at most two
        /// DrawDataMatrix calls, with the blocks cut out by SubMatrix.
        /// </summary>
        public void DrawRotatingMatrixInRect(Int32 rectX,
                                           Int32 rectY,
                                           Int32 rectWidth,
                                           Int32 rectHeight,
                                           Int32 matrixWidth,
                                           Int32 matrixHeight,
                                           Int32 xGap,
                                           MovingTextDirection direction,
                                           UInt32[] dataMatrix,
                                           Boolean overlay = true)
        {
            // Matrix copy.
            if (matrixWidth <= rectWidth)
            {
                // When the strip is narrower than the rectangle, the offset repeats every
                // rectWidth columns, so rectWidth must be non-zero. C#'s remainder keeps the sign
                // of xGap.
                Int32 nbVboucle = xGap % rectWidth;
                
                // Going Right, the strip's left edge sits at rectX + rectWidth - matrixWidth -
                // nbVboucle, so it starts flush with the right edge and moves left as the offset
                // grows.
                if (direction == MovingTextDirection.Right)
                {
                    // The remaining part of the matrix fits in the end of the destination matrix.
                    if (rectWidth - matrixWidth < nbVboucle)
                    {
                        // When the strip's left edge would pass rectX, its first cuttedOriginWidth
                        // columns are drawn at the right end and the rest from rectX. Example:
                        // rectWidth 30, matrixWidth 10 and nbVboucle 25 give cuttedOriginWidth 5,
                        // so source columns 0 to 4 go to rectX + 25 and columns 5 to 9 to rectX.
                        Int32 cuttedOriginWidth = -(rectWidth - matrixWidth - nbVboucle);
                        UInt32[] startMatrix = SubMatrix(dataMatrix, matrixWidth, 0, 0, cuttedOriginWidth, matrixHeight);
                        UInt32[] endMatrix = SubMatrix(dataMatrix, matrixWidth, cuttedOriginWidth, 0,
                            matrixWidth - cuttedOriginWidth, matrixHeight);
                        
                        this.DrawDataMatrix(rectX + rectWidth - cuttedOriginWidth, rectY, cuttedOriginWidth, matrixHeight, 
                                            startMatrix, overlay);
                        this.DrawDataMatrix(rectX, rectY, matrixWidth - cuttedOriginWidth, matrixHeight, endMatrix, overlay);
                    }
                    else
                    {
                        // Otherwise the whole strip fits and is drawn once; with nbVboucle 5 in
                        // the example above it starts at rectX + 15.
                        this.DrawDataMatrix(rectX + rectWidth - matrixWidth - nbVboucle, rectY, matrixWidth, matrixHeight, 
                                              dataMatrix, overlay);
                    }
                }
                else // left
                {
                    // The negative remainder of a leftward offset is turned positive, so the
                    // strip's left edge sits nbVboucle columns to the right of rectX.
                    nbVboucle = -nbVboucle;

                    // The remaining part of the matrix fits in the end of the destination matrix.
                    if ((rectWidth - matrixWidth) < nbVboucle)
                    {
                        // When the strip would pass the right edge, its first rectWidth -
                        // nbVboucle columns stay at rectX + nbVboucle and the rest wrap to rectX.
                        // Example: rectWidth 30, matrixWidth 10 and nbVboucle 25 draw columns 0 to
                        // 4 at rectX + 25 and columns 5 to 9 at rectX.
                        UInt32[] startMatrix = SubMatrix(dataMatrix, matrixWidth, 0, 0, rectWidth - nbVboucle,
                            matrixHeight);
                        UInt32[] endMatrix = SubMatrix(dataMatrix, matrixWidth, rectWidth - nbVboucle, 0,
                            matrixWidth - (rectWidth - nbVboucle), matrixHeight);
                        
                        this.DrawDataMatrix(rectX + nbVboucle, rectY, rectWidth - nbVboucle, matrixHeight, startMatrix, overlay);
                        this.DrawDataMatrix(rectX, rectY, matrixWidth - (rectWidth - nbVboucle), matrixHeight, endMatrix, overlay);
                    }
                    else
                    {
                        this.DrawDataMatrix(rectX + nbVboucle, rectY, matrixWidth, matrixHeight, dataMatrix, overlay);
                    }
                }
            }
            else
            {
                // When the strip is wider than the rectangle, the offset repeats every matrixWidth
                // columns and the rectangle shows a window of the strip that is rectWidth wide.
                Int32 nbVboucle = xGap % matrixWidth;
                
                if (direction == MovingTextDirection.Right)
                {
                    // The remaining part of the matrix must out of the matrix do draw the rest.
                    if (nbVboucle > matrixWidth - rectWidth)
                    {
                        // When the window starting at column nbVboucle would run past the strip's
                        // end, the strip's tail (columns nbVboucle to the end) is drawn at rectX
                        // and its head fills the remainder. Example: matrixWidth 50, rectWidth 30
                        // and nbVboucle 35 put columns 35 to 49 at rectX and columns 0 to 14 at
                        // rectX + 15.
                        UInt32[] startMatrix = SubMatrix(dataMatrix, matrixWidth, 0, 0,
                                                           rectWidth - (matrixWidth - nbVboucle), matrixHeight);
                        UInt32[] endMatrix = SubMatrix(dataMatrix, matrixWidth, nbVboucle, 0,
                                                           matrixWidth - nbVboucle, matrixHeight);
                        
                        this.DrawDataMatrix(rectX + (matrixWidth - nbVboucle), rectY, 
                                              rectWidth - (matrixWidth - nbVboucle), matrixHeight, 
                                              startMatrix, overlay);
                        this.DrawDataMatrix(rectX, rectY, matrixWidth - nbVboucle, matrixHeight, endMatrix, overlay);
                    }
                    else
                    {
                        // Otherwise columns nbVboucle to nbVboucle + rectWidth - 1 fill the
                        // rectangle.
                        UInt32[] theMatrix = SubMatrix(dataMatrix, matrixWidth, nbVboucle, 0, rectWidth, matrixHeight);
                        
                        this.DrawDataMatrix(rectX, rectY, rectWidth, matrixHeight, theMatrix, overlay);
                    }
                }
                else // left
                {
                    // A leftward offset is negated here, as in the narrow case.
                    nbVboucle = -nbVboucle;
                    
                    // The remaining part of the matrix must out of the matrix do draw the rest.
                    if (nbVboucle > matrixWidth - rectWidth)
                    {
                        // The first block's width simplifies to matrixWidth - nbVboucle, and it is
                        // drawn after that many columns less than rectWidth. Example: matrixWidth
                        // 50, rectWidth 30 and nbVboucle 35 put columns 0 to 14 at rectX + 15 and
                        // columns 35 to 49 at rectX.
                        UInt32[] startMatrix = SubMatrix(dataMatrix, matrixWidth, 0, 0,
                            rectWidth - (rectWidth - (matrixWidth - nbVboucle)), matrixHeight);
                        UInt32[] endMatrix = SubMatrix(dataMatrix, matrixWidth, matrixWidth - (rectWidth - (matrixWidth - nbVboucle)), 0,
                            rectWidth - (matrixWidth - nbVboucle), matrixHeight);
                        
                        this.DrawDataMatrix(rectX + (rectWidth - (matrixWidth - nbVboucle)), rectY, 
                            rectWidth - (rectWidth - (matrixWidth - nbVboucle)), matrixHeight, startMatrix, overlay);
                        this.DrawDataMatrix(rectX, rectY, rectWidth - (matrixWidth - nbVboucle), 
                            matrixHeight, endMatrix, overlay);
                    }
                    else
                    {
                        // Otherwise the window starts at matrixWidth - rectWidth - nbVboucle. An
                        // offset of 0 shows the strip's last rectWidth columns, and larger offsets
                        // move the window toward column 0; for example, 50, 30 and 5 show columns
                        // 15 to 44.
                        UInt32[] theMatrix = SubMatrix(dataMatrix, matrixWidth, matrixWidth - rectWidth - nbVboucle, 0,
                            rectWidth, matrixHeight);
                        
                        this.DrawDataMatrix(rectX, rectY, rectWidth, matrixHeight, theMatrix, overlay);
                    }
                }
            }
        }

        /// <summary>
        /// Copies a block into this matrix, clipped at the right and bottom. With overlay true,
        /// cells equal to transparentColor are skipped, so the default of 0 makes empty cells
        /// transparent. Negative x or y are raised to 0 without cutting the source, and the source
        /// must hold every row that lands inside the matrix.
        /// </summary>
        public void CopyMatrix(Int32 x, 
                               Int32 y,
                               Int32 width,
                               Int32 height,
                               UInt32[] dataMatrix,
                               Boolean overlay = true,
                               UInt32 transparentColor = 0)
        {
            Int32 baseIndex = 0;
            if (x < 0)
            {
                x = 0;
            }
            if (y < 0)
            {
                y = 0;
            }

            if ((x >= this.Width) || (y >= this.Height))
            {
                return;
            }

            for (Int32 i = y; i < height + y && i < this.Height; i++)
            {
                Int32 k = 0;

                for (Int32 j = x; j < width + x && j < this.Width; j++)
                {
                    if ((overlay == false) || (dataMatrix[baseIndex * width + k] != transparentColor))
                    {
                        this.DataMatrix[i * this.Width + j] = dataMatrix[baseIndex * width + k];
                    }

                    k++;
                }

                baseIndex++;
            }
        }

        /// <summary>
        /// The bounds test uses only the flat index y * Width + x, so a point is ignored only when
        /// that index is negative or past the end of the array.
        /// </summary>
        public void DrawPoint(Int32 x, Int32 y, UInt32 value)
        {
            Int32 index = y * Width + x;

            if (index < 0 || index >= DataMatrix.Count())
            {
                return;
            }

            DataMatrix[y * Width + x] = value;
        }

        /// <summary>
        /// Looks up the font by number and draws the glyph's bit pattern at (x, y), using the
        /// glyph's own width and the font's height. An unknown font, or a character the font lacks,
        /// draws nothing. With background 0, only the lit pixels are written.
        /// </summary>
        public void DrawChar(Int32 x, Int32 y, Int32 font, Char Char, UInt32 foreground, UInt32 background)
        {
            FontBuffer fontBuffer = FontBuffer.GetFont(font);

            if (fontBuffer == null)
            {
                return;
            }

            CharBuffer charBuffer = fontBuffer.GetCharacter(Char);

            if (charBuffer != null)
            {
                DrawMatrix(x, y, charBuffer.Width, fontBuffer.FontHeight, charBuffer.CharMatrix, foreground, background);
            }
        }

        /// <summary>
        /// Lays out one page. It resets the caret and buffer lists and TooBig, paints the page
        /// background, graphics and colour rectangles into StaticLayer, and picks the first line's
        /// y from the page justification. It then walks the lines element by element: static text
        /// goes straight into StaticLayer, while flashing text, moving text and live fields go to
        /// VecFlash, VecMove and VecFields. oldFont, when not -1, picks the starting font, and
        /// oldJustificationLine is updated as justifications change.
        /// </summary>
        public void DrawMulti(MultiPage page, ref Int32 oldFont, ref JustificationLine oldJustificationLine, DmsSignType signType,
            DmsColorScheme colorScheme, Boolean withTiming, List<Graphic> customGraphics)
        {
            Int32 x = 0;
            Int32 y = 0;

            // The starting font sets the height that an empty first line inherits and, on Ccb
            // signs, the line spacing used until an element sets a new font.
            FontBuffer font = FontBuffer.GetFont(oldFont == -1 ? Parameters.Font : oldFont);

            TooBig = MatrixDrawingOverflow.None;

            NbLines = 0;
            VecFlash.Clear();
            VecFields.Clear();
            VecMove.Clear();
            CarretXPos.Clear();
            CarretYPos.Clear();
            CarretHeight.Clear();
            NbChars.Clear();

            Int32 previousLineHeight = 0;
            // The layer is created on first use. Later calls reuse it, and the background fill
            // below overwrites every pixel.
            if (StaticLayer == null)
            {
                StaticLayer = new Matrix(Width, Height, Parameters);
            }

            if (font != null)
            {
                previousLineHeight = font.FontHeight;
            }

            // Page background is defined?
            UInt32 pageBackground = page.ColorBackground;

            // A page background of 0 means none was given, so the parameter colour is used with
            // its top byte forced to 0xff, which keeps the result non-zero.
            if (pageBackground == 0) // Parameters Background
            {
                pageBackground = (UInt32)(0xff000000 | Parameters.BackgroundColor);
            }

            // Special case... OPTI DMS BLACK_AND_WHITE display ascii hexa then should display a black background (not jumlogic convention).
            if (colorScheme == DmsColorScheme.BlackAndWhite && 
                page.ColorBackground == 0 &&
                page.Lines.Count > 0 &&
                page.SpecialElements.Count == 0 && 
                page.Lines[0].Elements.Count == 0)
            {
                // This applies only when the page has lines, no graphics or rectangles, and an
                // empty first line.
                StaticLayer.FillMatrix(0xff000000);
            }
            else
            {
                StaticLayer.FillMatrix(pageBackground);
            }

            // If on off timers are define locally we use them, else, use global

            if (page.TimerOn == -1)
            {
                // A page timer of -1 falls back to the parameter value, and both values are scaled
                // by 100.
                this.PageTimeOn = this.Parameters.PageOnTime * 100;
            }
            else
            {
                PageTimeOn = page.TimerOn * 100;
            }

            if (page.TimerOff == -1)
            {
                PageTimeOff = Parameters.PageOffTime * 100;
            }
            else
            {
                PageTimeOff = page.TimerOff * 100;
            }

            // The page height is measured before drawing so that vertical justification can centre
            // or bottom-align the page.
            Int32 pageHeight = GetPageHeight(Parameters, page, signType, previousLineHeight);

            // Error
            if (pageHeight > Height)
            {
                // A page taller than the matrix is still drawn; the flag only reports the
                // overflow.
                TooBig |= MatrixDrawingOverflow.TextHeight;
            }

            // Special elements
            foreach (MultiTag tag in page.SpecialElements)
            {
                // Only graphics and colour rectangles are drawn here; the switch ignores other
                // special tags.
                MultiTagTypes tagType = tag.TagType;

                switch (tagType)
                {
                    case MultiTagTypes.Graphic:
                        // A graphic is drawn only when a graphic list is given, and the tag's
                        // number must be positive and match some graphic's Number.
                        if (customGraphics != null)
                        {
                            // Any exception while casting, loading or drawing a graphic is caught,
                            // so that graphic is skipped and the other special elements are still
                            // drawn.
                            try
                            {
                                MultiGraphic graphicTag = (MultiGraphic)tag;

                                Graphic graphic = customGraphics.Find(T => T.Number == graphicTag.Number);

                                if (customGraphics != null && graphic != null && graphicTag.Number > 0)
                                {
                                    // Tag coordinates are 1-based. 0 asks for centring and -1 for
                                    // alignment to the right or bottom edge, each applied only
                                    // when the graphic is smaller than the matrix in that
                                    // direction.
                                    Int32 graphicX = graphicTag.X;
                                    Int32 graphicY = graphicTag.Y;

                                    // Center in the X axis
                                    if (graphicX == 0 && graphic.Width < Width)
                                    {
                                        // Example: Width 96 and a 32-wide graphic give (96 - 32) /
                                        // 2 + 1 = 33, which is column 32 after the 1-based
                                        // conversion, leaving 32 columns on each side.
                                        graphicX = (Width - graphic.Width) / 2 + 1;
                                    }

                                    // Center in the Y axis
                                    if (graphicY == 0 && graphic.Height < Height)
                                    {
                                        graphicY = (Height - graphic.Height) / 2 + 1;
                                    }

                                    // Align with width
                                    if (graphicX == -1 && graphic.Width < Width)
                                    {
                                        // Example: Width 96 and a 32-wide graphic give 65, so the
                                        // graphic covers columns 64 to 95.
                                        graphicX = (Width) - graphic.Width + 1;
                                    }

                                    // Align with height
                                    if (graphicY == -1 && graphic.Height < Height)
                                    {
                                        graphicY = (Height) - graphic.Height + 1;
                                    }

                                    // Any value still below 1, such as a 0 or -1 left for a
                                    // graphic as large as the matrix, is pinned to the top-left.
                                    graphicX = Math.Max(1, graphicX);
                                    graphicY = Math.Max(1, graphicY);


                                    // Display errors
                                    if ((graphicX - 1) + graphic.Width > Width)
                                    {
                                        // Overflow is only flagged here; CopyMatrix clips the
                                        // drawing at the matrix edges.
                                        TooBig |= MatrixDrawingOverflow.GraphicWidth;
                                    }

                                    if ((graphicY - 1) + graphic.Height > Height)
                                    {
                                        TooBig |= MatrixDrawingOverflow.GraphicHeight;
                                    }

                                    // A transparent colour of 0 means cells equal to 0 are skipped
                                    // by the overlay copy. A defined colour has its top byte
                                    // forced to 0xff.
                                    UInt32 transparentColor = 0;

                                    if (graphic.TransparentColor != null)
                                    {
                                        transparentColor = 0xff000000 | (UInt32)graphic.TransparentColor;
                                    }

                                    // On black-and-white signs whose foreground is not
                                    // MultiParameters.DefaultAmberColor32, or whose background is
                                    // not 0xff000000, the graphic is redrawn in the sign's two
                                    // colours. Every cell other than 0xff000000 becomes the
                                    // foreground, the rest become the background, and the
                                    // background is then treated as transparent.
                                    if (colorScheme == DmsColorScheme.BlackAndWhite)
                                    {
                                        if (Parameters.ForegroundColor != unchecked((Int32)BelteDex.JamLogic.Model.MultiParameters.DefaultAmberColor32) ||
                                            Parameters.BackgroundColor != unchecked((Int32)0xff000000))
                                        {
                                            List<UInt32> listColors = new List<uint>();

                                            // Reads width * height cells from the loaded bitmap,
                                            // so the image must hold at least that many.
                                            Int32 size = graphic.Width * graphic.Height;

                                            UInt32[] dataMatrix = GraphicUtility.LoadColorBitmapFromStream(graphic.Image);

                                            for (Int32 c = 0; c < size; c++)
                                            {
                                                if (dataMatrix[c] != 0xff000000)
                                                {
                                                    listColors.Add((UInt32)Parameters.ForegroundColor);
                                                }
                                                else
                                                {
                                                    listColors.Add((UInt32)Parameters.BackgroundColor);
                                                }
                                            }

                                            StaticLayer.CopyMatrix(graphicX - 1, graphicY - 1,
                                                graphic.Width, graphic.Height, listColors.ToArray(), true,
                                                (UInt32)Parameters.BackgroundColor);

                                            // This break leaves the switch case, so recoloured
                                            // graphics skip the plain copy below.
                                            break; // defer overlay/defaut cases
                                        }
                                    }

                                    // The plain copy keeps the bitmap's own colours and skips
                                    // cells equal to transparentColor.
                                    StaticLayer.CopyMatrix(graphicX - 1, graphicY - 1, graphic.Width, graphic.Height,
                                        GraphicUtility.LoadColorBitmapFromStream(graphic.Image), true, transparentColor);
                                }
                            }
                            catch (Exception)
                            {}
                        }
                        break;
                    case MultiTagTypes.ColorRectangle:
                        // Rectangle coordinates are 1-based like those of graphics; FillSubMatrix
                        // raises negatives to 0 and clips at the matrix edges.
                        MultiColorRectangle colorRectangleTag = (MultiColorRectangle)tag;

                        StaticLayer.FillSubMatrix(colorRectangleTag.X - 1, colorRectangleTag.Y - 1,
                            colorRectangleTag.W, colorRectangleTag.H, colorRectangleTag.Background);

                        break;
                }
            }

            // Page justification
            JustificationPage justification = page.Justification;

            // A Default page justification falls back to the parameters.
            if (justification == JustificationPage.Default)
            {
                justification = Parameters.JustificationPage;
            }

            // Compute y
            switch (justification)
            {
                case JustificationPage.Other:
                case JustificationPage.Center:
                    //special case for the V4 and V4D
                    switch (signType)
                    {
                        // Ccb and CcbC always centre the page. Integer division drops the odd
                        // pixel, so Height 27 and a 14-pixel page give y 6.
                        case DmsSignType.Ccb:
                        case DmsSignType.CcbC:
                            // center
                            y = (Height - pageHeight) / 2;
                            break;

                        default:
                            // On other sign types, a page taller than a third of the matrix is
                            // top-aligned instead of centred. Example: Height 27 gives a limit of
                            // 9, so an 8-pixel page starts at y 9 and a 14-pixel page at y 0.
                            if (pageHeight > (Height / 3))
                            {
                                y = 0;
                            }
                            else
                            {
                                // center
                                y = (Height - pageHeight) / 2;
                            }
                            break;
                    }
                    break;

                case JustificationPage.Top:
                    y = 0;
                    break;

                case JustificationPage.Bottom:
                    // y is negative when the page is taller than the matrix.
                    y = Height - pageHeight;
                    break;
            }

            // Page drawing
            Int32 lineHeight;

            // Each line adds an NbChars entry that its elements increment. It ends by recording an
            // end-of-line caret stop and moving y down by the line height.
            for (Int32 l = 0; l < page.Lines.Count; l++)
            {
                NbLines++;
                NbChars.Add(0);

                MultiLine line = page.Lines[l];

                // The tallest element font sets the line height, and an empty line inherits
                // previousLineHeight.
                lineHeight = GetLineHeight(Parameters, line, previousLineHeight);
                // The full line width is used for the overflow check and for placing an empty
                // line's caret; the spacing output is discarded here.
                Int32 drawingWidth = GetLineWidth(Parameters, line, signType, Width, out _);

                // Error
                if (drawingWidth > Width)
                {
                    // A line wider than the matrix is flagged, not wrapped.
                    TooBig |= MatrixDrawingOverflow.TextWidth;
                }

                // Add line spacing
                if (signType == DmsSignType.CcbC || signType == DmsSignType.Ccb)
                {
                    // Ccb and CcbC add spacing before every line but the first. It is the line's
                    // explicit LineSpacing, or else the current font's LineSpacing, or 1 when no
                    // font is known. The current font is the one set by the last element drawn, or
                    // the starting font.
                    if (l > 0)
                    {
                        if (line.LineSpacing == -1)
                        {
                            if (font != null)
                            {
                                y += font.LineSpacing;
                            }
                            else
                            {
                                y++;
                            }
                        }
                        else
                        {
                            y += line.LineSpacing;
                        }
                    }
                }

                // Saved so that a following empty line without its own font inherits this height.
                previousLineHeight = lineHeight;

                // White line
                if (line.Elements.Count == 0)
                {
                    // An empty line draws nothing but still needs an x for its caret stop. Its
                    // justification comes from JustificationTmp when that is set, and is kept in
                    // oldJustificationLine for later lines.
                    JustificationLine justLine = oldJustificationLine;

                    if (line.JustificationTmp != JustificationLine.Default)
                    {
                        justLine = line.JustificationTmp;
                        oldJustificationLine = justLine;
                    }

                    // Justification
                    if (justLine == JustificationLine.Default)
                    {
                        justLine = Parameters.JustificationLine;
                    }

                    switch (justLine)
                    {
                        case JustificationLine.Other:
                        case JustificationLine.Center:
                        case JustificationLine.Justified:
                            // Tsdlb and Tl6b centre in whole steps of a space's width. Example:
                            // Width 100, line width 0 and a 6-wide space give ((100 / 6) / 2) * 6
                            // = 48 instead of 50.
                            if (signType == DmsSignType.Tsdlb || signType == DmsSignType.Tl6b)
                            {
                                Int32 whiteLineCharWidth = GetCharWidth(Parameters.Font, ' ');
                                x = (((Width - drawingWidth) / whiteLineCharWidth) / 2) * whiteLineCharWidth;
                            }
                            else
                            {
                                x = (Width - drawingWidth) / 2;
                            }
                            break;

                        case JustificationLine.Left:
                            x = 0;
                            break;

                        case JustificationLine.Right:
                            // Right justification makes x negative for a line wider than the
                            // matrix.
                            x = Width - drawingWidth;
                            break;
                    }
                }

                // Line draw
                Boolean drawnSomething = false;
                // Once a justified segment has been measured, this value becomes the spacing of
                // every later element on the line, replacing each element's own spacing.
                Int32? justificationFullSpacing = null;
                
                for (Int32 i = 0; i < line.Elements.Count; i++)
                {
                    MultiContent content = line.Elements[i];
                    
                    // Get World Data
                    JustificationLine lineJustification = content.Justification;
                    Int32 spacing = justificationFullSpacing ?? content.Spacing;
                    Int32 font2 = content.Font;
                    UInt32 background = content.Background;
                    UInt32 foreground = content.Foreground;
                    Boolean flashOnFirst = content.FlashOnFirst;
                    Int32 flashOn = content.FlashOn;
                    Int32 flashOff = content.FlashOff;

                    // A value of -1 for flash times, font or spacing means the parameter default
                    // or the font's default is used.
                    if (flashOn == -1)
                    {
                        flashOn = Parameters.FlashOn;
                    }

                    if (flashOff == -1)
                    {
                        flashOff = Parameters.FlashOff;
                    }

                    if (font2 == -1)
                    {
                        font2 = Parameters.Font;
                    }

                    font = FontBuffer.GetFont(font2);
                    string fontName = font != null ? font.FontName : String.Empty;

                    // On Tsdlb and Tl6b signs, only fully justified text gets spacing between
                    // characters; GetLineWidth likewise keeps spacing at 0 for those types.
                    if ((signType == DmsSignType.Tsdlb || signType == DmsSignType.Tl6b) &&
                        lineJustification != JustificationLine.Justified)
                    {
                        spacing = 0;
                    }
                    else if (spacing == -1) // Use font spacing
                    {
                        // With no font found, spacing falls back to 1 pixel.
                        spacing = font != null ? font.CharSpacing : 1;
                    }

                    // A foreground of 0 takes the parameter colour with its top byte forced to
                    // 0xff.
                    if (foreground == 0)
                    {
                        foreground = (UInt32)(0xff000000 | Parameters.ForegroundColor);
                    }

                    if (lineJustification == JustificationLine.Default)
                    {
                        lineJustification = Parameters.JustificationLine;
                    }


                    // First char of the first line
                    if (i == 0 || lineJustification != oldJustificationLine)
                    {
                        // A new justification segment starts at the first element, or wherever
                        // justification changes mid-line. Before a mid-line change, a caret stop
                        // for the end of the previous segment is recorded, clamped to the matrix
                        // width; x is then recomputed for the new segment.
                        if (i != 0)
                        {
                            if (x > Width - 1)
                            {
                                CarretXPos.Add(Width - 1);
                            }
                            else if (x > 0)
                            {
                                CarretXPos.Add(x);
                            }
                            else
                            {
                                CarretXPos.Add(0);
                            }

                            // A line height of 0, which happens when no font is known, gives a
                            // 10-pixel caret placed 5 pixels above y, kept between 0 and Height -
                            // 10.
                            if (lineHeight > 0)
                            {
                                CarretYPos.Add(y);
                                CarretHeight.Add(lineHeight);
                            }
                            else
                            {
                                if (y - 5 < 0)
                                {
                                    CarretYPos.Add(0);
                                }
                                else if (y >= Height)
                                {
                                    CarretYPos.Add(Height - 10);
                                }
                                else
                                {
                                    CarretYPos.Add(y - 5);
                                }

                                CarretHeight.Add(10);
                            }
                        }

                        oldJustificationLine = lineJustification;
                        drawnSomething = false;

                        // Measures only from this element up to the next justification change, so
                        // each segment is centred or aligned on its own. For a Justified segment,
                        // the full-justify spacing also comes back here.
                        Int32 nonJustifiedWidth = GetLineWidth(Parameters,
                            line, signType, Width, out justificationFullSpacing, false, true, i);

                        // recalculate justification here
                        if (justificationFullSpacing != null)
                        {
                            // The stretched spacing replaces the element's spacing, both for this
                            // element and, through justificationFullSpacing, for the rest of the
                            // line.
                            spacing = (Int32)justificationFullSpacing;
                        }

                        switch (lineJustification)
                        {
                            case JustificationLine.Other:
                            case JustificationLine.Center:
                            case JustificationLine.Justified:
                                if (signType == DmsSignType.Tsdlb || signType == DmsSignType.Tl6b)
                                {
                                    Int32 whiteLineCharWidth = GetCharWidth(Parameters.Font, ' ');
                                    // Uses the same snapping to whole space widths as the
                                    // empty-line case, but with the segment's width.
                                    x = (((Width - nonJustifiedWidth) / whiteLineCharWidth) / 2) * whiteLineCharWidth;
                                }
                                else
                                {
                                    x = (Width - nonJustifiedWidth) / 2;
                                }
                                break;

                            case JustificationLine.Left:
                                x = 0;
                                break;

                            case JustificationLine.Right:
                                x = Width - nonJustifiedWidth;
                                break;
                        }
                    }


                    // Get Data
                    MultiTagTypes tagType = content.TagType;

                    // Graphic and Xy elements inside a line draw nothing here.
                    switch (tagType)
                    {
                        default:
                            break;

                        case MultiTagTypes.Graphic:
                            break;

                        case MultiTagTypes.Xy:
                            break;

                        case MultiTagTypes.Characters:
                            MultiCharacters charactersTag = (MultiCharacters)content;

                            // When spacing and background are both non-zero, the background is
                            // filled first across the text's width, so the gaps between glyphs are
                            // coloured too. The fill starts one column later if something was
                            // already drawn on the line.
                            if (spacing != 0 && background != 0)
                            {
                                Int32 fontHeight = GetFontHeight(font2);
                                StaticLayer.FillSubMatrix(drawnSomething ? x + 1 : x, 
                                                   y,
                                                   GetTextWidth(
                                                       charactersTag.Text, font2,
                                                       spacing,
                                                       false),
                                                   fontHeight,
                                                   background);
                            }

                            // Each word-spacing slot adds a caret stop, WordSpacingWidth apart
                            // from the next, starting at x. Each slot counts toward the line's
                            // NbChars but draws nothing and does not move x.
                            for (Int32 j = 0; j < charactersTag.NbWordSpacing; j++)
                            {
                                // Cursor
                                if (x < 0)
                                {
                                    CarretXPos.Add(0);
                                }
                                else
                                {
                                    CarretXPos.Add(x + j * charactersTag.WordSpacingWidth);
                                }

                                // Carets sit at the bottom of the line: a font shorter than the
                                // line is pushed down by the difference.
                                Int32 carretHeight = GetFontHeight(font2);
                                CarretHeight.Add(carretHeight);

                                if (lineHeight > carretHeight)
                                {
                                    CarretYPos.Add(y + (lineHeight - carretHeight));
                                }
                                else
                                {
                                    CarretYPos.Add(y);
                                }

                                NbChars[l]++;
                            }

                            // With timing on and a non-zero flash time, the text is rendered into
                            // its own matrix and recorded as a flash buffer instead of being
                            // painted into StaticLayer.
                            if (withTiming == true)
                            {
                                if (charactersTag.FlashOn != 0 || charactersTag.FlashOff != 0)
                                {                               
                                    Int32 fontHeight = GetFontHeight(font2);
                                    // The width includes a leading spacing when something was
                                    // already drawn, matching the spacing added before the first
                                    // glyph below.
                                    Int32 flashMatrixWidth = GetTextWidth(charactersTag.Text, font2, spacing, drawnSomething);
                                    Matrix textMatrix = new Matrix(flashMatrixWidth, fontHeight, Parameters);

                                    // The matrix is filled with the background, or with 0 when
                                    // there is none, so unlit cells stay transparent for
                                    // DrawForTime's overlay copy.
                                    textMatrix.FillMatrix(background == 0 ? 0 : background);

                                    // la matrice de texte est mise à l'envers dans le cas des afficheurs score board
                                    Int32 charCurrentWidth = 0; // reset width and put it in another matrix
                                    String text = IntertionalizeString(fontName, charactersTag.Text);
                                    for (Int32 j = 0; j < text.Length; j++)
                                    {
                                        Char t = text[j];
                                        NbChars[l]++;

                                        if (drawnSomething)
                                        {
                                            charCurrentWidth += spacing;
                                        }

                                        // For flashing text, the caret x is the glyph's left edge
                                        // in page coordinates, clamped at 0.
                                        if (x + charCurrentWidth < 0)
                                        {
                                            CarretXPos.Add(0);
                                        }
                                        else
                                        {
                                            CarretXPos.Add(x + charCurrentWidth);
                                        }

                                        if (lineHeight > fontHeight)
                                        {
                                            CarretYPos.Add(y + (lineHeight - fontHeight));
                                        }
                                        else
                                        {
                                            CarretYPos.Add(y);
                                        }
                                        
                                        CarretHeight.Add(fontHeight);
                                        
                                        textMatrix.DrawChar(charCurrentWidth, 0, font2, t, foreground, background);
                                        charCurrentWidth += GetCharWidth(font2, t);
                                        drawnSomething = true;
                                    }

                                    // The flash block is bottom-aligned in the line, like static
                                    // text.
                                    Int32 realy = y;
                                    if (fontHeight < lineHeight)
                                    {
                                        realy += (lineHeight - fontHeight);
                                    }

                                    // The on image is cloned only for its size; every cell is then
                                    // set to the background or 0, so the off phase shows blank
                                    // text.
                                    UInt32[] flashOffDataMatrix = (UInt32[])textMatrix.DataMatrix.Clone();

                                    for (Int32 k = 0; k < flashOffDataMatrix.Length; k++)
                                    {
                                        if (background == 0)
                                        {
                                            flashOffDataMatrix[k] = 0;
                                        }
                                        else
                                        {
                                            flashOffDataMatrix[k] = background;
                                        }
                                    }

                                    VecFlash.Add(new FlashBuffer(x, 
                                                                 realy, 
                                                                 flashOnFirst, 
                                                                 flashOn, 
                                                                 flashOff, 
                                                                 textMatrix, 
                                                                 flashOffDataMatrix));

                                    // continue skips the static drawing path below; drawnSomething
                                    // was already set while the glyphs were rendered.
                                    x += flashMatrixWidth;
                                    continue;
                                }
                            }

                            // Static text is bottom-aligned: with a line height of 14 and a
                            // 7-pixel font, the glyphs start at y + 7.
                            Int32 drawingHeight = GetFontHeight(font2);
                            Int32 textRealY = y;
                            
                            if (drawingHeight < lineHeight)
                            {
                                textRealY += (lineHeight - drawingHeight);
                            }

                            String text2 = IntertionalizeString(fontName, charactersTag.Text);

                            for (Int32 j = 0; j < text2.Length; j++)
                            {
                                Char t = text2[j];
                                NbChars[l]++;
                                
                                // Spacing goes before every glyph except the first one drawn on
                                // the line, so x ends just past the last glyph.
                                if (drawnSomething)
                                {
                                    x += spacing;
                                }

                                // Cursor
                                if (x - 1 < 0)
                                {
                                    // The caret stop sits one column left of the glyph, inside the
                                    // gap before it, clamped at 0.
                                    CarretXPos.Add(0);
                                }
                                else
                                {
                                    CarretXPos.Add(x - 1);
                                }

                                CarretHeight.Add(drawingHeight);

                                if (lineHeight > drawingHeight)
                                {
                                    CarretYPos.Add(y + (lineHeight - drawingHeight));
                                }
                                else
                                {
                                    CarretYPos.Add(y);
                                }

                                // Glyphs are drawn directly onto the static layer in the element's
                                // colours; a background of 0 leaves unlit cells as they were.
                                StaticLayer.DrawChar(x, textRealY, font2, t, foreground, background);
                                x += GetCharWidth(font2, t);
                                drawnSomething = true;
                            }
                            break;

                        case MultiTagTypes.MovingText:
                            MultiMovingText movingTextTag = (MultiMovingText)content;

                            {
                                // textWidth includes a leading spacing when something was drawn
                                // earlier on the line, matching the glyph loop.
                                Int32 fontHeight = GetFontHeight(font2);
                                Int32 textWidth = GetTextWidth(movingTextTag.Text, font2, spacing, drawnSomething);

                                Int32 movingTextRealY = y;
                                if (fontHeight < lineHeight)
                                {
                                    movingTextRealY += (lineHeight - fontHeight);
                                }
                                
                                Int32 charCurrentWidth = 0;

                                Int32 previousY = 0;
                                Matrix textMatrix = StaticLayer;

                                // With timing, the text is rendered into its own strip from column
                                // 0 and row 0. x becomes (Width - drawingWidth) / 2, computed from
                                // the whole line's width, replacing the segment x. NbChars gains
                                // one in addition to one per glyph.
                                if (withTiming)
                                {
                                    x = (Width - drawingWidth) / 2;

                                    textMatrix = new Matrix(textWidth, fontHeight, Parameters);
                                    textMatrix.FillMatrix(background == 0 ? 0 : background);
                                    NbChars[l]++;
                                }
                                else
                                {
                                    // Without timing, the glyphs go straight onto StaticLayer,
                                    // starting at x on the line's top row y. When spacing and
                                    // background are both set, the tag's Width is filled with the
                                    // background first.
                                    charCurrentWidth = x;
                                    previousY = y;

                                    if (spacing != 0 && background != 0)
                                    {
                                        Int32 fontCurrentHeight = GetFontHeight(font2);
                                        StaticLayer.FillSubMatrix(
                                            drawnSomething ? x + 1 : x,
                                            y,
                                            movingTextTag.Width,
                                            fontCurrentHeight,
                                            background);
                                    }
                                }


                                // La matrice de texte est mise à l'envers dans le cas des afficheurs score board
                                String text = IntertionalizeString(fontName, movingTextTag.Text);
                                for (Int32 j = 0; j < text.Length; j++)
                                {
                                    Char t = text[j];
                                    
                                    if (drawnSomething)
                                    {
                                        charCurrentWidth += spacing;
                                    }
                                    
                                    // Cursor
                                    if (charCurrentWidth - 1 < 0)
                                    {
                                        // The caret stop is one column left of the glyph, in the
                                        // same coordinates the glyph is drawn in, so with timing
                                        // it is relative to the strip.
                                        CarretXPos.Add(0);
                                    }
                                    else
                                    {
                                        CarretXPos.Add(charCurrentWidth - 1);
                                    }

                                    CarretHeight.Add(fontHeight);

                                    if (lineHeight > fontHeight)
                                    {
                                        CarretYPos.Add(previousY + (lineHeight - fontHeight));
                                    }
                                    else
                                    {
                                        CarretYPos.Add(previousY);
                                    }

                                    NbChars[l]++;

                                    textMatrix.DrawChar(charCurrentWidth, previousY, font2, t, foreground, background);
                                    charCurrentWidth += GetCharWidth(font2, t);
                                    drawnSomething = true;
                                }

                                if (withTiming)
                                {
                                    // The tag's Width becomes the window width that DrawForTime
                                    // uses to clip and scroll the strip, and the rate, move, type
                                    // and delay settings feed its offset calculation.
                                    VecMove.Add(
                                            new MoveBuffer(
                                                x, 
                                                movingTextRealY, 
                                                textMatrix, 
                                                movingTextTag.Direction, 
                                                flashOnFirst, 
                                                flashOn, 
                                                flashOff, 
                                                font2, 
                                                movingTextTag.Move, 
                                                movingTextTag.Rate, 
                                                spacing, 
                                                movingTextTag.Type, 
                                                movingTextTag.Width, 
                                                movingTextTag.Delay));

                                    // x advances by the window width, not the text width, and a
                                    // caret stop is added at the window's end, clamped to the
                                    // matrix.
                                    x += movingTextTag.Width;
                                    // Off screen issue
                                    if (x < 0)
                                    {
                                        CarretXPos.Add(0);
                                    }
                                    else if (x >= Width)
                                    {
                                        CarretXPos.Add(Width - 1);
                                    }
                                    else
                                    {
                                        CarretXPos.Add(x);
                                    }

                                    CarretHeight.Add(fontHeight);

                                    if (lineHeight > fontHeight)
                                    {
                                        CarretYPos.Add(y + (lineHeight - fontHeight));
                                    }
                                    else
                                    {
                                        CarretYPos.Add(y);
                                    }
                                }
                                else
                                {
                                    // Without timing, x continues from just after the last glyph
                                    // drawn.
                                    x = charCurrentWidth;
                                    y = previousY;
                                }
                            }
                            break;

                        case MultiTagTypes.Format:
                            MultiFormat formatTag = (MultiFormat)content;

                            // A format field counts as one caret stop, whatever its length.
                            NbChars[l]++;
                            Int32 formatFontHeight = GetFontHeight(font2);
                            Int32 formatTextRealY = y;
                            if (formatFontHeight < lineHeight)
                            {
                                formatTextRealY += (lineHeight - formatFontHeight);
                            }

                            // Once something has been drawn, the caret stop moves one column left,
                            // into the gap before the field.
                            Int32 formatX = x;
                            if (drawnSomething)
                            {
                                formatX--;
                            }
                            
                            if (formatX < 0)
                            {
                                CarretXPos.Add(0);
                            }
                            else if (formatX >= Width)
                            {
                                CarretXPos.Add(Width - 1);
                            }
                            else
                            {
                                CarretXPos.Add(formatX);
                            }

                            CarretHeight.Add(formatFontHeight);

                            if (lineHeight > formatFontHeight)
                            {
                                CarretYPos.Add(y + (lineHeight - formatFontHeight));
                            }
                            else
                            {
                                CarretYPos.Add(y);
                            }

                            // Each of the Y character slots is as wide as the font's 'W', or '0'
                            // when the font lacks 'W'.
                            Int32 formartCharWidth = GetCharWidth(font2, FontBuffer.GetCharacter(font2, 'W') != null ? 'W' : '0');
                            Int32 formatMatrixWidth;

                            // Example: slot width 5, spacing 1 and Y 4 give (5 + 1) * 4 = 24 after
                            // earlier content, where the leading gap is included. At the start of
                            // the line they give 5 * 4 + 3 * 1 = 23. GetLineWidth counts the same
                            // totals.
                            if (drawnSomething)
                            {
                                formatMatrixWidth = (formartCharWidth + spacing) * formatTag.Y;
                            }
                            else
                            {
                                formatMatrixWidth = formartCharWidth * formatTag.Y + (formatTag.Y - 1) * spacing;
                            }

                            Matrix formatMatrix = new Matrix(formatMatrixWidth, formatFontHeight, Parameters);
                            // formatTag.X and formatTag.Y are passed through unchanged; Y is used
                            // above as the slot count.
                            FieldBuffer formatBuffer = new FormatBuffer(
                                                x, 
                                                formatTextRealY, 
                                                formatMatrix, 
                                                font2, 
                                                spacing,
                                                formatTag.X, 
                                                formatTag.Y, 
                                                foreground, 
                                                background, 
                                                drawnSomething, 
                                                lineJustification,
                                                Parameters.Language,
                                                Parameters.TimeZone);

                            // Renders the field's first value into formatMatrix before the matrix
                            // is cloned or stored.
                            formatBuffer.UpdateField();

                            // Cloned only for its size; each cell is then set to the background or
                            // 0 to make the off image for flashing.
                            UInt32[] backLayer = (UInt32[])formatMatrix.DataMatrix.Clone();

                            for (Int32 j = 0; j < backLayer.Length; j++)
                            {
                                if (background == 0)
                                {
                                    backLayer[j] = 0x0;
                                }
                                else
                                {
                                    backLayer[j] = background;
                                }
                            }

                            if (withTiming)
                            {
                                // With timing and a non-zero flash time, the field goes into
                                // VecFlash, linked back to its FieldBuffer, instead of into
                                // VecFields, so DrawForTime updates it only in the on phase.
                                // continue leaves drawnSomething unchanged.
                                if (formatTag.FlashOn != 0 || formatTag.FlashOff != 0)
                                {
                                    FlashBuffer flashBuffer = new FlashBuffer(x, formatTextRealY, flashOnFirst, flashOn, flashOff, 
                                        formatMatrix, backLayer);

                                    flashBuffer.OriginFieldBuffer = formatBuffer;
                                    VecFlash.Add(flashBuffer);

                                    x += formatMatrixWidth;
                                    continue;
                                }
                            }


                            // Fields that do not flash are re-rendered and overlaid by DrawForTime
                            // on every frame.
                            VecFields.Add(formatBuffer);
                            x += formatMatrixWidth;
                            drawnSomething = true;
                            break;

                        case MultiTagTypes.ServerVariableManufacturerString:
                        case MultiTagTypes.ManufacturerString:
                        case MultiTagTypes.TravelTimeManufacturerString:
                            MultiManufacturerStringElement mmsTag = (MultiManufacturerStringElement)content;

                            // A manufacturer string counts as one caret stop and reserves two
                            // character slots.
                            NbChars[l]++;
                            Int32 mmsFontHeight = GetFontHeight(font2);
                            Int32 mmsTextRealY = y;
                            
                            if (mmsFontHeight < lineHeight)
                            {
                                mmsTextRealY += (lineHeight - mmsFontHeight);
                            }

                            Int32 mmsX = x;
                            
                            // Unlike format fields, the caret stop moves one column left when
                            // nothing has been drawn on the line yet.
                            if (!drawnSomething)
                            {
                                mmsX--;
                            }

                            if (mmsX < 0)
                            {
                                CarretXPos.Add(0);
                            }
                            else if (mmsX >= Width)
                            {
                                CarretXPos.Add(Width - 1);
                            }
                            else
                            {
                                CarretXPos.Add(mmsX);
                            }

                            CarretHeight.Add(mmsFontHeight);

                            if (lineHeight > mmsFontHeight)
                            {
                                CarretYPos.Add(y + (lineHeight - mmsFontHeight));
                            }
                            else
                            {
                                CarretYPos.Add(y);
                            }

                            Int32 mmsCharWidth = GetCharWidth(font2, FontBuffer.GetCharacter(font2, 'W') != null ? 'W' : '0');
                            Int32 mmsMatrixWidth;
                            
                            // Example: slot width 5 and spacing 1 give (5 + 1) * 2 = 12 after
                            // earlier content and 5 * 2 + 1 = 11 at the start of the line, as
                            // GetLineWidth counts.
                            if (drawnSomething)
                            {
                                mmsMatrixWidth = (mmsCharWidth + spacing) * 2;
                            }
                            else
                            {
                                mmsMatrixWidth = mmsCharWidth * 2 + spacing; 
                            }

                            Matrix mmsMatrix = new Matrix(mmsMatrixWidth, mmsFontHeight, Parameters);
                            FieldBuffer mmsBuffer = new ManufacturerStringBuffer(x, mmsTextRealY, mmsMatrix, font2, spacing,
                                foreground, background, drawnSomething, mmsTag, lineJustification);

                            // Rendered once here; DrawForTime calls UpdateField again for every
                            // frame.
                            mmsBuffer.UpdateField();

                            VecFields.Add(mmsBuffer);
                            x += mmsMatrixWidth;
                            drawnSomething = true;
                            break;
                    }
                }

                // The end-of-line caret stop is at x clamped to 0 through Width - 1, with the same
                // zero-height fallback as the segment stop.
                if (x > Width - 1)
                {
                    CarretXPos.Add(Width - 1);
                }
                else if (x > 0)
                {
                    CarretXPos.Add(x);
                }
                else
                {
                    CarretXPos.Add(0);
                }

                if (lineHeight > 0)
                {
                    CarretYPos.Add(y);
                    CarretHeight.Add(lineHeight);
                }
                else
                {
                    if (y - 5 < 0)
                    {
                        CarretYPos.Add(0);
                    }
                    else if (y >= Height)
                    {
                        CarretYPos.Add(Height - 10);
                    }
                    else
                    {
                        CarretYPos.Add(y - 5);
                    }

                    CarretHeight.Add(10);
                }

                // Lines stack without gaps, except for the Ccb spacing added at the top of the
                // loop.
                y += lineHeight;
            }
        }

        /// <summary>
        /// Builds the frame shown after milliseconds of page time. The whole StaticLayer replaces
        /// DataMatrix, live fields are refreshed and overlaid, flash buffers add their on or off
        /// image, and moving text is drawn at its offset for that time. The order matters because
        /// later overlays cover earlier ones, and each overlay skips cells equal to 0. StaticLayer
        /// must exist, so DrawMulti has to run first.
        /// </summary>
        public void DrawForTime(Int32 milliseconds)
        {
            // overlay is false, so every StaticLayer cell, including 0, replaces the previous
            // frame.
            CopyMatrix(0, 0, StaticLayer.Width, StaticLayer.Height, StaticLayer.DataMatrix, false, 0);

            // Copy Fields
            foreach (FieldBuffer fieldBuffer in VecFields)
            {
                fieldBuffer.UpdateField();
                // Overlay only else picture hides eachother
                CopyMatrix(fieldBuffer.X, fieldBuffer.Y, fieldBuffer.Matrix.Width, fieldBuffer.Matrix.Height, 
                           fieldBuffer.Matrix.DataMatrix, true, 0); // 0 -> overlay != 0
            }

            // Copy Flash
            foreach (FlashBuffer flashBuffer in VecFlash)
            {
                // The phase starts at FlashOnFirst, and the loop adds alternating on and off
                // durations until the total passes the requested time; the final flip undoes the
                // extra toggle, leaving the phase that contains milliseconds. Example: on 5, off
                // 3, on first, at 600 ms: the totals are 500, then 800, so 600 falls in the off
                // phase. If FlashOn or FlashOff is 0, the loop is skipped and the starting phase
                // holds.
                Boolean logiqueSwitch = flashBuffer.FlashOnFirst;
                Int32 timeLeft = 0;

                // if flasher combination is o and 0 then flasher display ON and OFF.
                if (flashBuffer.FlashOn != 0 && flashBuffer.FlashOff != 0)
                {
                    while (timeLeft <= milliseconds)
                    {
                        if (logiqueSwitch)
                        {
                            timeLeft += flashBuffer.FlashOn * 100;
                        }
                        else
                        {
                            timeLeft += flashBuffer.FlashOff * 100;
                        }

                        logiqueSwitch = !logiqueSwitch;
                    }

                    logiqueSwitch = !logiqueSwitch;
                }

                // Update live flasher
                if (logiqueSwitch)
                {
                    // Linked field buffers are re-rendered only while they are visible.
                    flashBuffer.UpdateField();
                }

                // The off phase draws OffMatrix, which is filled with the background or 0.
                CopyMatrix(flashBuffer.X, flashBuffer.Y, flashBuffer.Matrix.Width, flashBuffer.Matrix.Height,
                           logiqueSwitch ? flashBuffer.Matrix.DataMatrix : flashBuffer.OffMatrix,
                           true, 0); // 0 -> overlay != 0
            }

            // Copy moving 
            foreach (MoveBuffer moveBuffer in VecMove)
            {
                Boolean logiqueSwitch = moveBuffer.FlashOnFirst;
                Int32 timeLeft = 0;

                // Unlike flash buffers, one non-zero time is enough to run the phase loop. With
                // both times at 0 the text stays in its FlashOnFirst phase, and while the phase is
                // off nothing is drawn for it.
                if (moveBuffer.FlashOn > 0 || moveBuffer.FlashOff > 0)
                {
                    // loop to compute logique switch
                    while (timeLeft <= milliseconds)
                    {
                        if (logiqueSwitch)
                        {
                            timeLeft += moveBuffer.FlashOn * 100;
                        }
                        else
                        {
                            timeLeft += moveBuffer.FlashOff * 100;
                        }

                        logiqueSwitch = !logiqueSwitch;
                    }

                    logiqueSwitch = !logiqueSwitch;
                }

                if (logiqueSwitch)
                {
                    Int32 n; // number of recursions
                    Int32 offset; //offset

                    // Circular
                    if (moveBuffer.Type == MovingTextType.Circular)
                    {
                        // Circular scrolling moves Move columns every Rate * 100 ms and never
                        // ends, so Rate must be non-zero. Example: Rate 2 and Move 3 at 1000 ms
                        // give n 5 and an offset of 15, which is negated for every direction
                        // except Right.
                        n = milliseconds / (moveBuffer.Rate * 100);
                        offset = n * moveBuffer.Move;

                        if (moveBuffer.Direction != MovingTextDirection.Right)
                        {
                            offset = -offset;
                        }

                        // The rectangle is the buffer's window Width wide and as tall as the
                        // strip.
                        DrawRotatingMatrixInRect(
                            moveBuffer.X, moveBuffer.Y, 
                            moveBuffer.Width, 
                            moveBuffer.Matrix.Height, 
                            moveBuffer.Matrix.Width, 
                            moveBuffer.Matrix.Height, 
                            offset, 
                            moveBuffer.Direction,                            
                            moveBuffer.Matrix.DataMatrix);
                    }
                    else
                    {
                        // Non-circular text travels the difference between the strip and window
                        // widths once, then holds at its end position. timeLoopCount is the number
                        // of whole Move steps in that difference, and movingMod is the leftover
                        // that needs one more step; Move must be non-zero.
                        Int32  timeLoopCount;
                        Int32 delay = moveBuffer.Delay * 100;
                        Int32 newms = milliseconds;
                        Int32 movingMod;

                        // When the text is out of the panel, the text release a delay time.
                        if (moveBuffer.Width < moveBuffer.Matrix.Width)
                        {
                            timeLoopCount = (moveBuffer.Matrix.Width - moveBuffer.Width) / moveBuffer.Move;
                            movingMod = (moveBuffer.Matrix.Width - moveBuffer.Width) % moveBuffer.Move;
                        }
                        else
                        {
                            timeLoopCount = (moveBuffer.Width - moveBuffer.Matrix.Width) / moveBuffer.Move;
                            movingMod = (moveBuffer.Width - moveBuffer.Matrix.Width) % moveBuffer.Move;
                        }

                        // After one trip plus the delay, time wraps over a cycle of the travel
                        // steps and is shifted by the delay, so the movement repeats. Example:
                        // window 40, strip 100, Move 4, Rate 1 and Delay 10 give 15 steps of 100
                        // ms, and at 3000 ms newms becomes 3000 % 1500 + 1000 = 1000, so n is 10.
                        if (timeLoopCount > 0 && newms > ((timeLoopCount) * (moveBuffer.Rate * 100) + delay))
                        {
                            newms = (newms % (((timeLoopCount) + (movingMod > 0 ? 1 : 0)) * (moveBuffer.Rate * 100))) +
                                    delay;
                        }

                        // Still matrix > Panel
                        n = (Int32)(newms / (UInt32)(moveBuffer.Rate * 100));

                        // For a strip wider than the window, the offset is 0 or negative, and
                        // DrawMatrixInRect reads from column -offset. Right moves from 0 toward
                        // Width - Matrix.Width, and Left moves from there back to 0; once the
                        // travel time has passed, the offset holds at that end. In the example
                        // above, Right gives -40.
                        if (moveBuffer.Width < moveBuffer.Matrix.Width)
                        {
                            if (newms >= ((timeLoopCount + (movingMod > 0 ? 1 : 0)) * moveBuffer.Rate * 100))
                            {
                                if (moveBuffer.Direction == MovingTextDirection.Right)
                                {
                                    offset = moveBuffer.Width - moveBuffer.Matrix.Width;
                                }
                                else
                                {
                                    offset = 0;
                                }
                            }
                            else if (moveBuffer.Direction == MovingTextDirection.Right)
                            {
                                offset = -(n * moveBuffer.Move);
                            }
                            else // scroll left
                            {
                                offset = moveBuffer.Width - moveBuffer.Matrix.Width + (n * moveBuffer.Move);
                            }
                        }
                            // Matrix still fit the panel
                        else
                        {
                            // For a strip narrower than the window, the offset is 0 or positive, a
                            // gap from the window's left edge. Right goes from Width -
                            // Matrix.Width down to 0, and Left goes from 0 up to that value. The
                            // offset is clamped so it never overshoots, and it holds at the end
                            // once the travel time has passed.
                            if (newms >= ((timeLoopCount + (movingMod > 0 ? 1 : 0)) * moveBuffer.Rate * 100))
                            {
                                if (moveBuffer.Direction == MovingTextDirection.Right)
                                {
                                    offset = 0;
                                }
                                else
                                {
                                    offset = moveBuffer.Width - moveBuffer.Matrix.Width;
                                }
                            }
                            else if (moveBuffer.Direction == MovingTextDirection.Right)
                            {
                                offset = moveBuffer.Width - moveBuffer.Matrix.Width - (n * moveBuffer.Move);

                                if (offset < 0)
                                {
                                    offset = 0;
                                }
                            }
                            else // scroll left
                            {
                                offset = n * moveBuffer.Move;

                                if (offset > moveBuffer.Width - moveBuffer.Matrix.Width)
                                {
                                    offset = moveBuffer.Width - moveBuffer.Matrix.Width;
                                }
                            }
                        }

                        // Drawn with overlay on, so 0 cells of the strip leave the frame beneath
                        // visible.
                        DrawMatrixInRect(
                                    DataMatrix,
                                    Width,
                                    Height,
                                    moveBuffer.X, 
                                    moveBuffer.Y,
                                    moveBuffer.Width, 
                                    moveBuffer.Matrix.Height, 
                                    moveBuffer.Matrix.Width,
                                    moveBuffer.Matrix.Height, 
                                    offset, 
                                    moveBuffer.Matrix.DataMatrix);
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns 0 for an unknown font, which callers treat as zero height.
        /// </summary>
        public static Int32 GetFontHeight(Int32 font)
        {
            Int32 fontHeight = 0;
            FontBuffer fontBuffer = FontBuffer.GetFont(font);

            if (fontBuffer != null)
            {
                fontHeight = fontBuffer.FontHeight;
            }

            return fontHeight;
        }

        /// <summary>
        /// A character the font lacks counts as 1 column wide, so it still advances x even though
        /// DrawChar draws nothing for it.
        /// </summary>
        public static Int32 GetCharWidth(Int32 font, Char Char)
        {
            Int32 fontWidth = 1;
            CharBuffer charBuffer = FontBuffer.GetCharacter(font, Char);
            
            if (charBuffer != null)
            {
                fontWidth = charBuffer.Width;
            }
			
            return fontWidth;
        }

        /// <summary>
        /// An empty line takes its own FontTmp height, or inherits previousLineHeight when FontTmp
        /// is -1. Otherwise the height is the tallest element font, where -1 means the parameter
        /// font and an unknown font counts as 0.
        /// </summary>
        public static Int32 GetLineHeight(BelteDex.JamLogic.Model.MultiParameters parameters, MultiLine line, Int32 previousLineHeight)
        {
            Int32 lineHeight = 0;

            if (line.Elements.Count == 0)
            {
                if (line.FontTmp == -1)
                {
                    return previousLineHeight;
                }

                return GetFontHeight(line.FontTmp);
            }

            foreach (Int32 font in line.Elements.Select(t => t.Font))
            {
                Int32 thisFont = font;

                if (thisFont == -1)
                {
                    thisFont = parameters.Font;
                }

                Int32 fontHeight = GetFontHeight(thisFont);
                if (fontHeight > lineHeight)
                {
                    lineHeight = fontHeight;
                }
            }

            return lineHeight;
        }

        /// <summary>
        /// Measures a line as DrawMulti lays it out, or, with stopAtJustChange, one justification
        /// segment starting at startElem. Spacing is added before every glyph slot after the first,
        /// across element boundaries too, but not inside Justified elements. Moving text adds its
        /// window Width, or its text width when movingTextEditing is true. For a Justified result
        /// it also returns the per-gap spacing that stretches the text to matrixWidth.
        /// </summary>
        public static Int32 GetLineWidth(BelteDex.JamLogic.Model.MultiParameters parameters, MultiLine line, DmsSignType signType,
            Int32 matrixWidth, out Int32? justificationFullSpacing, Boolean movingTextEditing = false,
            Boolean stopAtJustChange = false, Int32 startElem = 0)
        {
            Int32 width = 0;
            Int32 spacing = 0;

            JustificationLine justificationLine = JustificationLine.Default;

            // First justification
            if (line.Elements.Count > 0)
            {
                // startElem must be a valid element index whenever the line has elements.
                justificationLine = line.Elements[startElem].Justification;
            }

            // Line default justification
            if (justificationLine == JustificationLine.Default)
            {
                justificationLine = parameters.JustificationLine;
            }

            Boolean drawnSomething = false;
            JustificationLine tmpLineJust = JustificationLine.Default;
            Int32 charCount = 0;

            for (Int32 i = startElem; i < line.Elements.Count; i++)
            {
                MultiContent content = line.Elements[i];

                // Line Justification
                tmpLineJust = content.Justification;

                if (tmpLineJust == JustificationLine.Default)
                {
                    tmpLineJust = parameters.JustificationLine;
                }

                // web - need to break here if justification changed
                if (stopAtJustChange && tmpLineJust != justificationLine)
                {
                    break;
                }

                // Font
                Int32 font = content.Font;

                if (font == -1)
                {
                    font = parameters.Font;
                }

                string fontName = FontBuffer.GetFont(font)?.FontName ?? String.Empty;

                // Spacing
                if (signType != DmsSignType.Tsdlb && signType != DmsSignType.Tl6b)
                {
                    // Tsdlb and Tl6b keep spacing at 0, matching DrawMulti's zero spacing for
                    // their non-justified text. Other types use the element's spacing, or the
                    // font's CharSpacing for -1, or 1 when there is no font.
                    spacing = content.Spacing;
                    if (spacing == -1)
                    {
                        FontBuffer fb = FontBuffer.GetFont(font);
                        spacing = fb != null ? fb.CharSpacing : 1;
                    }
                }

                MultiTagTypes tagType = content.TagType;

                switch (tagType)
                {
                    case MultiTagTypes.Characters:

                        MultiCharacters charactersTag = (MultiCharacters)line.Elements[i];
                        String text = IntertionalizeString(fontName, charactersTag.Text);

                        foreach (Char t in text)
                        {
                            width += GetCharWidth(font, t);

                            if (drawnSomething && content.Justification != JustificationLine.Justified)
                            {
                                width += spacing;
                            }

                            drawnSomething = true;
                        }

                        // charCount counts glyph slots for full justification; moving text adds
                        // none.
                        charCount += text.Length;
                        break;

                    case MultiTagTypes.Format:
                        MultiFormat formatTag = (MultiFormat)line.Elements[i];
                        Int32 widthFormat = GetCharWidth(font,
                            FontBuffer.GetCharacter(font, 'W') != null ? 'W' : '0');

                        // A field reserves Y slots of the 'W' or '0' width, the same reservation
                        // DrawMulti makes.
                        for (Int32 j = 0; j < formatTag.Y; j++)
                        {
                            width += widthFormat;

                            if (drawnSomething && content.Justification != JustificationLine.Justified)
                            {
                                width += spacing;
                            }

                            drawnSomething = true;
                        }
                        charCount += formatTag.Y;
                        break;

                    case MultiTagTypes.ServerVariableManufacturerString:
                    case MultiTagTypes.ManufacturerString:
                    case MultiTagTypes.TravelTimeManufacturerString:
                        Int32 widthMMSString = GetCharWidth(font,
                            FontBuffer.GetCharacter(font, 'W') != null ? 'W' : '0');

                        // A manufacturer string reserves two slots, as DrawMulti does.
                        for (Int32 j = 0; j < 2; j++)
                        {
                            width += widthMMSString;

                            if (drawnSomething && content.Justification != JustificationLine.Justified)
                            {
                                width += spacing;
                            }

                            drawnSomething = true;
                        }
                        charCount += 2;
                        break;

                    case MultiTagTypes.MovingText:
                        MultiMovingText movingTextTag = (MultiMovingText)line.Elements[i];

                        if (movingTextEditing)
                        {
                            width += GetTextWidth(movingTextTag.Text, font, spacing, drawnSomething);
                        }
                        else
                        {
                            width += movingTextTag.Width;
                        }
                        break;
                }
            }

            // tmpLineJust is the justification of the last element examined; after an early stop,
            // that is the first element of the next segment. There is one gap fewer than there are
            // slots, and integer division drops the remainder. Example: matrixWidth 100 and width
            // 70 over 7 slots give 6 gaps of 5 and a width of 100, while width 71 gives 4 per gap
            // and 95.
            if (tmpLineJust == JustificationLine.Justified && charCount > 1)
            {
                charCount--;
                justificationFullSpacing = (matrixWidth - width)/charCount;

                // pour le plein jutify des scoreboard
                if (signType == DmsSignType.Tsdlb || signType == DmsSignType.Tl6b)
                {
                    // Tsdlb and Tl6b round the spacing down to whole space widths; with a 6-wide
                    // space, a spacing of 5 becomes 0.
                    Int32 widthWhitespaceChar = GetCharWidth(parameters.Font, ' ');
                    justificationFullSpacing = ((justificationFullSpacing / widthWhitespaceChar) * widthWhitespaceChar);
                }

                width += justificationFullSpacing.Value*charCount;
            }
            else
            {
                // null tells DrawMulti to keep each element's own spacing.
                justificationFullSpacing = null;
            }
            return width;
        }

        /// <summary>
        /// Returns the width of text as drawn: the glyph widths plus spacing before every glyph,
        /// except the first when drawnSomething is false. Example: two 5-wide glyphs with spacing 1
        /// give 11, or 12 when drawnSomething is true.
        /// </summary>
        public static Int32 GetTextWidth(String text, Int32 font, Int32 spacing, Boolean drawnSomething)
        {
            text = IntertionalizeString(FontBuffer.GetFont(font)?.FontName ?? String.Empty, text);
            Int32 drawingWidth = 0;

            for (Int32 j = 0; j < text.Length; j++)
            {
                Char t = text[j];

                // Size
                drawingWidth += GetCharWidth(font, t);

                if (drawnSomething)
                {
                    drawingWidth += spacing;
                }

                drawnSomething = true;
            }

            return drawingWidth;
        }

        /// <summary>
        /// Sums line heights through GetLineHeight, so an empty line inherits the height of the
        /// line before it. Ccb and CcbC add line spacing before each line after the first, once the
        /// height is non-zero; for a LineSpacing of -1, they use the font of the line's last
        /// element.
        /// </summary>
        public static Int32 GetPageHeight(BelteDex.JamLogic.Model.MultiParameters parameters, MultiPage page, DmsSignType signType, Int32 previousLineHeight)
        {
            Int32 pageHeight = 0;
            // Used only for a LineSpacing of -1. A line without elements reuses the font of an
            // earlier measured line, or font 1 if there was none.
            Int32 fontId = 1;

            for (Int32 l = 0; l < page.Lines.Count; l++)
            {
                MultiLine line = page.Lines[l];

                // Add line spacing
                if (signType == DmsSignType.CcbC || signType == DmsSignType.Ccb)
                {
                    if (l != 0 && pageHeight > 0)
                    {
                        if (line.LineSpacing == -1)
                        {
                            if (line.Elements.Count > 0)
                            {
                                fontId = line.Elements[line.Elements.Count - 1].Font;

                                if (fontId == -1)
                                {
                                    fontId = parameters.Font;
                                }
                            }

                            FontBuffer fontBuffer = FontBuffer.GetFont(fontId);

                            if (fontBuffer != null)
                            {
                                pageHeight += fontBuffer.LineSpacing;
                            }
                            else
                            {
                                pageHeight++;
                            }
                        }
                        else
                        {
                            pageHeight += line.LineSpacing;
                        }
                    }
                }

                previousLineHeight = GetLineHeight(parameters, line, previousLineHeight);
                pageHeight += previousLineHeight;
            }

            return pageHeight;
        }

        /// <summary>
        /// Fills whole cardWith by cardHeight cells wherever the column index plus the row index is
        /// even. Other cells, and any partial cells at the right and bottom, stay 0. Example: 100
        /// by 50 with 16 by 16 cells gives 6 by 3 cells, and columns 96 to 99 and rows 48 to 49
        /// stay 0. Both cell sizes must be non-zero.
        /// </summary>
        public static UInt32[] GenerateChessboard(Int32 vmsWidth, Int32 vmsHeight, 
                                            Int32 cardWith, Int32 cardHeight, 
                                            Color4Type color)
        {
            Int32 widthNbCase = vmsWidth/cardWith;
            Int32 heightNbCase = vmsHeight/cardHeight;
            // A default MultiParameters satisfies the constructor; only the pixel array is
            // returned.
            Matrix layer = new Matrix(vmsWidth, vmsHeight, new BelteDex.JamLogic.Model.MultiParameters());

            for (Int32 i = 0; i < widthNbCase; i++)
            {
                for (Int32 j = 0; j < heightNbCase; j++)
                {
                    if ((i + j)%2 == 0)
                    {
                        layer.FillSubMatrix(i * cardWith, j * cardHeight,
                            cardWith, cardHeight, (UInt32)color);
                    }
                }
            }

            return layer.DataMatrix;
        }

        /// <summary>
        /// Empties the graphic list when one exists; a null list stays null.
        /// </summary>
        public void FlushCustomGraphics()
        {
            if(_customGraphics != null){
                _customGraphics.Clear();
            }
        }
    }
}

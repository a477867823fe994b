/*
 * Builds five overlay bitmaps, each the size of the whole sign, from a list of pixel failure
 * reports so the sign's defects can be drawn through a WPF binding. The report's status picks one
 * of five RGB byte buffers, and the report is written at the pixel's place in a row-major
 * width-by-height grid. Each buffer is then turned into an image by GraphicUtility and wrapped in
 * a numbered Graphic. The buffers start zeroed, so a pixel with no report stays 0,0,0 in every
 * layer. Conversion works in one direction only.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.NTCIPEntry;
using BelteDex.Imaging;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Defective pixels to graphic dictionary converter.
    /// </summary>
    public class DefectivePixelsToGraphicDictionaryConverter : IValueConverter
    {
        /// <summary>
        /// Sign width in pixels. Together with the height it sets the length of every colour
        /// buffer, and it is the row stride used to place a pixel.
        /// </summary>
        private readonly int _signWidth;
        private readonly int _signHeight;
        /// <summary>
        /// Number of pixel columns painted for one MultiStatus report, starting at the report's own
        /// column.
        /// </summary>
        private readonly int _cardWidth;

        /// <summary>
        /// Initialize an instance of the <see cref="DefectivePixelsToGraphicDictionaryConverter"/> class.
        /// </summary>
        /// <param name="signWidth">The sign width.</param>
        /// <param name="signHeight">The sign height.</param>
        /// <param name="cardWidth">The sign card width.</param>
        public DefectivePixelsToGraphicDictionaryConverter(int signWidth, int signHeight, int cardWidth)
        {
            _signWidth = signWidth;
            _signHeight = signHeight;
            _cardWidth = cardWidth;
        }

        /// <summary>
        /// Converts value.
        /// </summary>
        /// <param name="value">The value to covert.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This list is returned even when empty, so a null input gives the binding an empty
            // list rather than null.
            List<Graphic> defectiveGraphics = new List<Graphic>();

            if (value == null)
            {
                return defectiveGraphics;
            }

            // Any non-null value that is not a sequence of PixelFailureEntry throws here. An empty
            // sequence still yields five graphics with every pixel zero.
            IEnumerable<PixelFailureEntry> pixelFailureEntries = (IEnumerable<PixelFailureEntry>)value;
            // Each pixel takes three bytes, in red, green, blue order. For a 10 by 4 sign, each
            // buffer holds 120 bytes.
            byte[] greenArray = new byte[_signWidth * _signHeight * 3];
            byte[] amberArray = new byte[_signWidth * _signHeight * 3];
            byte[] redArray = new byte[_signWidth * _signHeight * 3];
            byte[] multiStatuseArray = new byte[_signWidth * _signHeight * 3];
            byte[] nnArray = new byte[_signWidth * _signHeight * 3];
            int index;
            foreach (PixelFailureEntry entry in pixelFailureEntries)
            {
                // Entry coordinates are 1-based. Example: width 10, X = 3, Y = 2 gives ((2 - 1) *
                // 10 + (3 - 1)) * 3 = 36, the red byte of the pixel at zero-based row 1, column 2.
                // X and Y must stay within the sign size for this offset to address that pixel.
                index = ((entry.Y - 1) * _signWidth + (entry.X - 1)) * 3;
                // A status with no case below leaves every buffer untouched for that pixel.
                switch (entry.Status)
                {
                    // FailingGreen pixels are written into amberArray, which becomes graphic
                    // number 1.
                    case PixelStatus.FailingGreen:
                        {
                            // Red = 0;
                            amberArray[index] = 0;

                            // Green = 255;
                            amberArray[index + 1] = 255;

                            // Blue = 255;
                            amberArray[index + 2] = 255;
                            break;
                        }

                    // FailingAmber pixels are written into greenArray, which becomes graphic
                    // number 2.
                    case PixelStatus.FailingAmber:
                        {
                            // Red = 255;
                            greenArray[index] = 255;

                            // Green = 255;
                            greenArray[index + 1] = 255;

                            // Blue = 0;
                            greenArray[index + 2] = 0;
                            break;
                        }

                    // FailingRed pixels go to redArray, which becomes graphic number 3.
                    case PixelStatus.FailingRed:
                        {
                            // Red = 0;
                            redArray[index] = 0;

                            // Green = 255;
                            redArray[index + 1] = 255;

                            // Blue = 0;
                            redArray[index + 2] = 0;
                            break;
                        }

                    // MultiStatus ignores Y and paints a whole vertical band in gray 126,126,126.
                    // The band is _cardWidth columns wide, starts at the report's X, and covers
                    // every row of the sign.
                    case PixelStatus.MultiStatus:
                        {
                            for (int i = 0; i < _cardWidth; i++)
                            {
                                for (int j = 0; j < _signHeight; j++)
                                {
                                    // Index is recomputed for each cell of the band. Example:
                                    // width 10, card width 5 and X = 6 cover zero-based columns 5
                                    // to 9 in all rows. X + card width - 1 must not exceed the
                                    // sign width.
                                    index = (j * _signWidth + (entry.X + i - 1)) * 3;

                                    // Red = 126;
                                    multiStatuseArray[index] = 126;

                                    // Green = 126;
                                    multiStatuseArray[index + 1] = 126;

                                    // Blue = 126;
                                    multiStatuseArray[index + 2] = 126;
                                }
                            }

                            break;
                        }

                    // Good pixels are drawn too, in nnArray, which becomes graphic number 4.
                    case PixelStatus.Good:
                        {
                            // Red = 0;
                            nnArray[index] = 0;

                            // Green = 255;
                            nnArray[index + 1] = 255;

                            // Blue = 255;
                            nnArray[index + 2] = 255;
                            break;
                        }
                }
            }

            // All = 1
            Graphic greenGraphic = new Graphic()
            {
                Number = 1,
                Width = _signWidth,
                Height = _signHeight,
                Image = GraphicUtility.GetBitmapStreamFromColorArray(
                    _signWidth,
                    _signHeight,
                    amberArray),
                TransparentColor = 0
            };

            defectiveGraphics.Add(greenGraphic);
            
            // Amber = 2
            Graphic amberGraphic = new Graphic()
            {
                Number = 2,
                Width = _signWidth,
                Height = _signHeight,
                Image = GraphicUtility.GetBitmapStreamFromColorArray(
                    _signWidth,
                    _signHeight,
                    greenArray),
                TransparentColor = 0
            };

            defectiveGraphics.Add(amberGraphic);
            
            // Red = 3
            Graphic redGraphic = new Graphic()
            {
                Number = 3,
                Width = _signWidth,
                Height = _signHeight,
                Image = GraphicUtility.GetBitmapStreamFromColorArray(
                    _signWidth,
                    _signHeight,
                    redArray),
                TransparentColor = 0
            };

            defectiveGraphics.Add(redGraphic);

            // NN = 4
            Graphic nnGraphic = new Graphic()
            {
                Number = 4,
                Width = _signWidth,
                Height = _signHeight,
                Image = GraphicUtility.GetBitmapStreamFromColorArray(
                    _signWidth,
                    _signHeight,
                    nnArray),
                TransparentColor = 0
            };

            defectiveGraphics.Add(nnGraphic);

            // Test = 5
            Graphic multiStatuseGraphic = new Graphic()
            {
                Number = 5,
                Width = _signWidth,
                Height = _signHeight,
                Image = GraphicUtility.GetBitmapStreamFromColorArray(
                    _signWidth,
                    _signHeight,
                    multiStatuseArray),
                TransparentColor = 0
            };

            defectiveGraphics.Add(multiStatuseGraphic);

            // For any non-null input, the list holds five graphics numbered 1 to 5 in that order,
            // with the MultiStatus layer last.
            return defectiveGraphics;
        }

        /// <summary>
        /// Converts back value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter works one way only: writing a value back from the view throws.
            throw new NotImplementedException();
        }
    }
}

/*
 * Maps the five JustificationLine values to positions 0–4 and back, so a selector bound by index
 * can edit an alignment. Both directions use the same order: bottom-left, top-left, top-right,
 * bottom-right, center.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;


namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public  class AlignmentToIndexConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int index = 0;
            // The cast throws if the bound value is not a JustificationLine, including null. Any
            // other member of the enum falls through to index 0, the same index as bottom-left.
            JustificationLine line = (JustificationLine)value;
            if (line == JustificationLine.CORNER_BOTTOM_LEFT)
                index = 0;
            if (line == JustificationLine.CORNER_TOP_LEFT)
                index = 1;
            if (line == JustificationLine.CORNER_TOP_RIGHT)
                index = 2;
            if (line == JustificationLine.CORNER_BOTTOM_RIGHT)
                index = 3;
            if (line == JustificationLine.Center)
                index = 4;
            return index;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int i = (int)value;
            // Indexes outside 0–4, such as -1 when a selector has nothing selected, come back as
            // bottom-left.
            JustificationLine line = JustificationLine.CORNER_BOTTOM_LEFT;
            if (i == 0)
                line = JustificationLine.CORNER_BOTTOM_LEFT;
            if (i == 1)
                line = JustificationLine.CORNER_TOP_LEFT;
            if (i == 2)
                line = JustificationLine.CORNER_TOP_RIGHT;
            if (i == 3)
                line = JustificationLine.CORNER_BOTTOM_RIGHT;
            if (i == 4)
                line = JustificationLine.Center;
            return line;
        }
    }
}

/*
 * Gives a sign template's height or width for layout, chosen by the converter parameter: "1"
 * selects height and any other integer selects width. For corner and card signs, one extra unit is
 * added for each gap between cards.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Templates;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class VmsDimensionsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var result = 0;
            // The parameter must parse as an integer; null or other text throws before the
            // template is checked.
            var parType = int.Parse(parameter.ToString());
            var template = value as VmsTemplate;
            if (template == null)
                return result;
                
            if(template.SignType == DmsSignType.CornerSign || template.SignType == DmsSignType.CardSign )
            {
                if(parType == 1)
                    result = template.Height + (template.Height / (template.CardHeight) - 1);
                else
                   result = template.Width + (template.Width / (template.CardWidth) - 1);
                
            }
            else
            {
                if(parType == 1)
                    result = template.Height;
                else
                   result = template.Width;
            }

            return result;

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

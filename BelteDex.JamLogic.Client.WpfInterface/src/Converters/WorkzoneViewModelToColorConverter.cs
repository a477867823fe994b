/*
 * Picks a row background for a workzone history entry. An active workzone gets white; one that is
 * deleted or whose latest period has ended gets dark gray.
 */
using System;
using System.Linq;
using System.Windows.Data;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    public class WorkzoneViewModelToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var workzoneViewModel = value as WorkzoneHistoryViewModel.WorkzoneViewModel;
            if (workzoneViewModel == null)
            {
                // Values that are not a workzone view model get the same color as an active
                // workzone.
                return System.Windows.Media.Brushes.White;
            }

            if (workzoneViewModel.Workzone.DeletedDate != null)
            {
                return System.Windows.Media.Brushes.DarkGray;
            }

            // A last period ending at DateTime.MaxValue marks an open period. Periods must be
            // non-empty, since Last throws on an empty sequence.
            if (workzoneViewModel.Periods.Last().End != DateTime.MaxValue)
            {
                return System.Windows.Media.Brushes.DarkGray;
            }

            // Brushes hands out shared frozen instances, so no brush is created per call.
            return System.Windows.Media.Brushes.White;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

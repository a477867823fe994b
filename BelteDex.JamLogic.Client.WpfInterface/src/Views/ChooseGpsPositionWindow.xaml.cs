/*
 * Lets the user pick a GPS position on a map and gives the view model a reference to the map
 * control. The zoom buttons step the zoom by one. The latitude and longitude boxes move the centre
 * when Enter is pressed, and a keyword box geocodes a place name. A hyperlink opens the current
 * view in a browser, and the OK and close buttons record the outcome in Result.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using GMap.NET;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.Map.GMap;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for ChooseGpsPositionWindow.xaml
    /// </summary>
    public partial class ChooseGpsPositionWindow : JamLogicWindow
    {
        public ChooseGpsPositionWindow(ChooseGPSPositionViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
            // Assigned after InitializeComponent, which creates the map control.
            viewModel.map = map;
        }

        private void MapBtnPlus_Click(object sender, RoutedEventArgs e)
        {
            map.Zoom++;
        }

        private void MapBtnMoins_Click(object sender, RoutedEventArgs e)
        {
            map.Zoom--;
        }
        private void latitudeTxb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
            {
                return;
            }

            double latitude;
            // Parsing follows the current culture, and text that fails to parse leaves the map
            // where it is. Only the latitude changes; the current longitude is kept.
            if (double.TryParse(latitudeTxb.Text, out latitude))
            {
                map._map.Position = new PointLatLng(latitude, map._map.Position.Lng);
            }
        }
        private void longitudeTxb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
            {
                return;
            }

            double longitude;
            if (double.TryParse(longitudeTxb.Text, out longitude))
            {
                map._map.Position = new PointLatLng(map._map.Position.Lat, longitude);
            }
        }
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            Result = true;
        }
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Result = false;
        }

        private void geoTxb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // The lookup runs only on Enter, and any status other than OK is reported in a
                // message box without moving the map.
                GeoCoderStatusCode status = map._map.SetPositionByKeywords(geoTxb.Text);

                if (status != GeoCoderStatusCode.OK)
                {
                    MessageBox.Show("Google Maps Geocoder can't find: " + geoTxb.Text + ", reason: " + status.ToString() + " GMap.NET");
                }
            }
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Invariant formatting keeps a dot as decimal separator in any culture; latitude
            // 48.85, longitude 2.35 and zoom 12 give "@48.85,2.35,12z", where a comma-decimal
            // culture would otherwise produce "48,85" and break the comma-separated coordinates.
            var url = FormattableString.Invariant($"https://www.google.com/maps/@{map._map.Position.Lat},{map._map.Position.Lng},{map.Zoom}z?hl=en");
            Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
            e.Handled = true;
        }
    }
}

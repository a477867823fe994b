/*
 * Three WPF converters turn an ArrowModes value into image resource paths. All three first
 * normalize the input the same way: null passes through as null, and a value that is not already
 * an ArrowModes is turned into its string form. An empty string then returns null, and any other
 * string is parsed into an ArrowModes member by name. After that, ArrowModeConverter yields one
 * gif path, ArrowModeDissectedGif yields an ordered list of png paths, and ArrowModeImageConverter
 * yields one png path.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Maps a mode to a single path under /Data/ArrowGif; a member missing from the switch falls
    /// back to the blank gif.
    /// </summary>
    class ArrowModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            string url = "";

            // With no arrow mode selected the value is an empty string, which returns null.
            var v = value;

            // Lets the binding supply either the enum itself or its name as text.
            if (v is not ArrowModes)
            {
                string str = v.ToString();
                if (!str.Equals(""))
                {
                    // Enum.Parse matches names case-sensitively and throws on a string that names
                    // no member, for example "leftarrow" instead of "LeftArrow". A numeric string
                    // such as "99" parses even when no member has that value, and then lands in
                    // the default case.
                    v = (ArrowModes)Enum.Parse(typeof(ArrowModes), str);
                }
                else
                {
                    return null;
                }
            }
            if (v is ArrowModes)
            {
                switch ((ArrowModes)v)
                {
                    case ArrowModes.Beacon:
                        url = "/Data/ArrowGif/MFI_Beacon.gif";
                        break;
                    case ArrowModes.BidirectionalArrow:
                        url = "/Data/ArrowGif/MFI_BidirectionalArrow.gif";
                        break;
                    case ArrowModes.Blank:
                        url = "/Data/ArrowGif/MFI_Blank.gif";
                        break;
                    case ArrowModes.Diamond:
                        url = "/Data/ArrowGif/MFI_Diamond.gif";
                        break;
                    case ArrowModes.LeftArrow:
                        url = "/Data/ArrowGif/MFI_LeftArrow.gif";
                        break;
                    case ArrowModes.LeftChevron:
                        // Chevron files put the direction after the shape (ChevronLeft,
                        // ChevronRight), unlike the arrow files, so the names differ from the enum
                        // member names.
                        url = "/Data/ArrowGif/MFI_ChevronLeft.gif";
                        break;
                    case ArrowModes.LeftSeqArrow:
                        url = "/Data/ArrowGif/MFI_LeftSeqArrow.gif";
                        break;
                    case ArrowModes.Line:
                        url = "/Data/ArrowGif/MFI_Line.gif";
                        break;
                    case ArrowModes.RightArrow:
                        url = "/Data/ArrowGif/MFI_RightArrow.gif";
                        break;
                    case ArrowModes.RightChevron:
                        url = "/Data/ArrowGif/MFI_ChevronRight.gif";
                        break;
                    case ArrowModes.RightSeqArrow:
                        url = "/Data/ArrowGif/MFI_RightSeqArrow.gif";
                        break;
                    // Also catches numeric values that name no member.
                    default:
                        url = "/Data/ArrowGif/MFI_Blank.gif";
                        break;
                }
            }

            else
            {
                url = "/Data/ArrowGif/MFI_Blank.gif";
            }

            return url;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Returns, for each mode, an ObservableCollection&lt;string&gt; of png paths under
    /// /Data/ArrowDissectedGif; the order of the Add calls is the order of the list.
    /// </summary>
    public class ArrowModeDissectedGif : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // A new collection is built on every call, so no list is shared between bindings.
            System.Collections.ObjectModel.ObservableCollection<string> urls = new System.Collections.ObjectModel.ObservableCollection<string>();

            // With no arrow mode selected the value is an empty string, which returns null.
            var v = value;

            if (v is not ArrowModes)
            {
                var str = v.ToString();
                if (!str.Equals(""))
                {
                    v = (ArrowModes)Enum.Parse(typeof(ArrowModes), str);
                }
                else
                {
                    return null;
                }
            }
            if (v is ArrowModes)
            {
                switch ((ArrowModes)v)
                {
                    // Most modes append the blank frame after their symbol frames. Blank itself
                    // has only that one entry, and Diamond has two entries, left then right, with
                    // no blank.
                    case ArrowModes.Beacon:
                        urls.Add("/Data/ArrowDissectedGif/MFI_Beacon.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_Blank.png");
                        break;
                    case ArrowModes.BidirectionalArrow:
                        urls.Add("/Data/ArrowDissectedGif/MFI_BidirectionalArrow.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_Blank.png");
                        break;
                    case ArrowModes.Blank:
                        urls.Add("/Data/ArrowDissectedGif/MFI_Blank.png");
                        break;
                    case ArrowModes.Diamond:
                        urls.Add("/Data/ArrowDissectedGif/MFI_DiamondLeft.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_DiamondRight.png");
                        break;
                    case ArrowModes.LeftArrow:
                        urls.Add("/Data/ArrowDissectedGif/MFI_LeftArrow.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_Blank.png");
                        break;
                    // Chevrons list three numbered frames before the blank. LeftChevron, for
                    // example, gives ChevronLeft1, ChevronLeft2, ChevronLeft3 and then Blank: four
                    // entries.
                    case ArrowModes.LeftChevron:
                        urls.Add("/Data/ArrowDissectedGif/MFI_ChevronLeft1.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_ChevronLeft2.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_ChevronLeft3.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_Blank.png");
                        break;
                    // Sequential arrows list two numbered frames, then the plain arrow frame of
                    // the same direction (here MFI_LeftArrow.png), then the blank frame.
                    case ArrowModes.LeftSeqArrow:
                        urls.Add("/Data/ArrowDissectedGif/MFI_LeftSeqArrow1.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_LeftSeqArrow2.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_LeftArrow.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_Blank.png");
                        break;
                    case ArrowModes.Line:
                        urls.Add("/Data/ArrowDissectedGif/MFI_Line.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_Blank.png");
                        break;
                    case ArrowModes.RightArrow:
                        urls.Add("/Data/ArrowDissectedGif/MFI_RightArrow.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_Blank.png");
                        break;
                    case ArrowModes.RightChevron:
                        urls.Add("/Data/ArrowDissectedGif/MFI_ChevronRight1.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_ChevronRight2.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_ChevronRight3.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_Blank.png");
                        break;
                    case ArrowModes.RightSeqArrow:
                        urls.Add("/Data/ArrowDissectedGif/MFI_RightSeqArrow1.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_RightSeqArrow2.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_RightArrow.png");
                        urls.Add("/Data/ArrowDissectedGif/MFI_Blank.png");
                        break;
                    // Unlisted or undefined members give a one-item list holding only the blank
                    // frame.
                    default:
                        urls.Add("/Data/ArrowDissectedGif/MFI_Blank.png");
                        break;

                }
            }

            else
            {
                urls.Add("/Data/ArrowDissectedGif/MFI_Blank.png");
            }

            return urls;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Maps a mode to one png path under /Data/ArrowImage.
    /// </summary>
    class ArrowModeImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // Starts empty and the switch has no default case, so a member or numeric value not
            // listed returns an empty string rather than the blank image.
            string url = "";

            // With no arrow mode selected the value is an empty string, which returns null.
            var v = value;

            if (v is not ArrowModes)
            {
                var str = v.ToString();
                if (!str.Equals(""))
                {
                    v = (ArrowModes)Enum.Parse(typeof(ArrowModes), str);
                }
                else
                {
                    return null;
                }
            }
            if (v is ArrowModes)
            {
                switch ((ArrowModes)v)
                {
                    case ArrowModes.Beacon:
                        url = "/Data/ArrowImage/MFI_Beacon.png";
                        break;
                    case ArrowModes.BidirectionalArrow:
                        url = "/Data/ArrowImage/MFI_BidirectionalArrow.png";
                        break;
                    case ArrowModes.Blank:
                        url = "/Data/ArrowImage/MFI_Blank.png";
                        break;
                    case ArrowModes.Diamond:
                        url = "/Data/ArrowImage/MFI_Diamond.png";
                        break;
                    case ArrowModes.LeftArrow:
                        url = "/Data/ArrowImage/MFI_LeftArrow.png";
                        break;
                    case ArrowModes.LeftChevron:
                        url = "/Data/ArrowImage/MFI_ChevronLeft.png";
                        break;
                    // LeftSeqArrow has no image of its own and reuses the plain left arrow;
                    // RightSeqArrow likewise reuses the right arrow.
                    case ArrowModes.LeftSeqArrow:
                        url = "/Data/ArrowImage/MFI_LeftArrow.png";
                        break;
                    case ArrowModes.Line:
                        url = "/Data/ArrowImage/MFI_Line.png";
                        break;
                    case ArrowModes.RightArrow:
                        url = "/Data/ArrowImage/MFI_RightArrow.png";
                        break;
                    case ArrowModes.RightChevron:
                        url = "/Data/ArrowImage/MFI_ChevronRight.png";
                        break;
                    case ArrowModes.RightSeqArrow:
                        url = "/Data/ArrowImage/MFI_RightArrow.png";
                        break;
                }
            }


            return url;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}

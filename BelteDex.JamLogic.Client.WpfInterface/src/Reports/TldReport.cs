/*
 * Builds an HTML status report for a traffic-light device as it stood at a given moment, then
 * opens it with the system's default handler. Show first awaits GetLogs, which fetches four logs
 * (state, unit infos, phase plan, radio statistics) and stores them in fields. Show then writes
 * the page in memory with HtmlTextWriter and embeds JPEG snapshots of WPF controls made by
 * RenderWpfControl. The page and every image are saved in the temp folder under names prefixed
 * with the report time's file-time, so the img sources can be bare file names.
 * FindPositionFromIndex maps a unit number to one of four positions.
 */
#pragma warning disable IL2026
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web.UI;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Newtonsoft.Json;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Client.WpfInterface.Views.UserControls;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TLD;
using BelteDex.JamLogic.Model.TrafficLight;
using BelteDex.JamLogic.Model.VIP16.CarteTete;

namespace BelteDex.JamLogic.Client.WpfInterface.Reports
{
    /// <summary>
    /// A single report for one device and one moment; its fields stay empty until GetLogs has run.
    /// </summary>
    public class TldReport
    {

        private readonly TldDevice _device;

        /// <summary>
        /// Moment passed to every log query, and the file-time prefix of every output file name.
        /// </summary>
        private readonly DateTime _dateTime;

        /// <summary>
        /// Left at the enum's default value when no status log is returned.
        /// </summary>
        private DeviceState _deviceState;

        /// <summary>
        /// Null when no units log exists, in which case Show writes the Units heading with no unit
        /// boxes.
        /// </summary>
        private List<UnitInfo> _unitInfos;

        /// <summary>
        /// Read by unit number minus one, so entry k is assumed to describe the k-th unit in
        /// _unitInfos.
        /// </summary>
        private List<TldStatusComm> _statusComm;

        /// <summary>
        /// Null when no phase plan log exists; Show then prints "Default Mode Active" instead of
        /// plan details.
        /// </summary>
        private TldPhasePlan _phasePlan;



        public TldReport(TldDevice device, DateTime dateTime)
        {
            _device = device;
            _dateTime = dateTime;
        }

        /// <summary>
        /// Fetches the logs, renders the pattern, lantern and phase images, writes the HTML page to
        /// the temp folder and launches it.
        /// </summary>
        public async Task Show()
        {
            // Every section below reads fields that GetLogs fills, so it must finish before any
            // HTML is written.
            await GetLogs();

            var ic = new IntersectionUserControl
            {
                DrivingSide = _device.DrivingSide,
                Pattern = _device.Pattern,
                CurrentPhase = new TrafficLightPhase()
            };

            // Snapshot size in pixels per pattern; any pattern not listed keeps 0 by 0. Phase
            // thumbnails later use half of these values, for example 100 by 100 for Cross.
            int width = 0;
            int height = 0;
            if (_device.Pattern == Pattern.Cross)
            {
                width = 200;
                height = 200;
            }

            if (_device.Pattern == Pattern.T)
            {
                width = 200;
                height = 150;
            }

            if (_device.Pattern == Pattern.TwoWay || _device.Pattern == Pattern.Shuttle)
            {
                width = 200;
                height = 95;
            }

            if (_device.Pattern == Pattern.One)
            {
                width = 95;
                height = 200;
            }


            string filenamePart = RenderWpfControl(ic, width, height, "Pattern");
            string pageTitle = $"Report for {_device.Name} on {JlContext.Client.ToLocalTime(_dateTime)}";

            // Markup goes to this StringWriter and reaches disk only after the writer block has
            // closed every tag.
            var sb = new StringWriter();
            string fileName;
            using (HtmlTextWriter writer = new HtmlTextWriter(sb))
            {
                writer.WriteLine("<!DOCTYPE html>");
                writer.RenderBeginTag(HtmlTextWriterTag.Html);
                writer.RenderBeginTag(HtmlTextWriterTag.Head);
                // HtmlTextWriter holds pending attributes and styles until the next
                // RenderBeginTag, so they must always be added just before the tag they belong to.
                writer.AddAttribute("http-equiv", "Content-Type");
                writer.AddAttribute(HtmlTextWriterAttribute.Content, "text/html; charset=utf-8");
                writer.RenderBeginTag(HtmlTextWriterTag.Meta);
                writer.RenderEndTag();
                writer.RenderBeginTag(HtmlTextWriterTag.Title);
                writer.WriteEncodedText(pageTitle);
                writer.RenderEndTag();
                writer.RenderEndTag();
                writer.AddStyleAttribute(HtmlTextWriterStyle.Margin, "0");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Padding, "0");
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "sans-serif");
                // The body stays open until the end of the writer block; the closing tags near the
                // end must match these opens in reverse order.
                writer.RenderBeginTag(HtmlTextWriterTag.Body);


                // Header bar laid out as a one-row table: a logo cell followed by the title cell.
                writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "black");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Top, "0");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "table");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);

                writer.AddStyleAttribute(HtmlTextWriterStyle.Margin, "10");
                // A 1% wide table cell shrinks to its content, the logo, and the title cell takes
                // the remaining width.
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "1%");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "table-cell");
                writer.AddStyleAttribute(HtmlTextWriterStyle.VerticalAlign, "middle");
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "https://www.vendor.example/");
                writer.RenderBeginTag(HtmlTextWriterTag.A);

                writer.AddAttribute(HtmlTextWriterAttribute.Src,
                    "https://public.vendor.example/Content/images/minilogo.png");
                writer.AddAttribute(HtmlTextWriterAttribute.Alt, "Vendor");
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();

                // Closes the logo link; the style set next applies to the title heading.
                writer.RenderEndTag();
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "table-cell");
                writer.AddStyleAttribute(HtmlTextWriterStyle.VerticalAlign, "middle");
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "1em");
                writer.AddStyleAttribute(HtmlTextWriterStyle.TextAlign, "center");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "white");
                writer.RenderBeginTag(HtmlTextWriterTag.H1);
                writer.WriteEncodedText(pageTitle);
                writer.RenderEndTag();
                // Closes the header bar div.
                writer.RenderEndTag();





                // Padded content div that wraps every section until it is closed after the phase
                // plan.
                writer.AddStyleAttribute(HtmlTextWriterStyle.Padding, "20px");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);


                writer.RenderBeginTag(HtmlTextWriterTag.H1);
                writer.Write("Intersection Information:");
                writer.RenderEndTag();


                // With pre-line, each WriteLine newline shows as a line break, so the fields need
                // no br tags.
                writer.AddStyleAttribute(HtmlTextWriterStyle.WhiteSpace, "pre-line");
                writer.RenderBeginTag(HtmlTextWriterTag.P);
                // Free text from the device is HTML-encoded before it is written raw.
                writer.WriteLine("Name: {0}", WebUtility.HtmlEncode(_device.Name));
                writer.Write("Status: ");
                // Green only for DeviceState.Ok; every other value is shown in red.
                writer.AddStyleAttribute(HtmlTextWriterStyle.Color, _deviceState == DeviceState.Ok ? "green" : "red");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.WriteLine(_deviceState);
                writer.RenderEndTag();

                // First software module, if any; only the text before the first comma of its
                // version is shown, so "1.2,x" prints "1.2".
                var firmware = _device.Module.FirstOrDefault(t => t.Type == ModuleType.Software);
                if (firmware != null)
                { writer.WriteLine("Version: {0}", WebUtility.HtmlEncode(firmware.Version.Split(',').First())); }
                writer.WriteLine("Driving side: {0}", _device.DrivingSide);
                writer.WriteLine("Pattern: {0}", _device.Pattern);
                // Relative source that resolves because the page is saved in the same temp folder
                // as the image.
                writer.AddAttribute(HtmlTextWriterAttribute.Src, filenamePart);
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
                writer.WriteLine("<br />");
                writer.RenderEndTag();

                writer.RenderBeginTag(HtmlTextWriterTag.Hr);
                writer.RenderEndTag();

                writer.RenderBeginTag(HtmlTextWriterTag.H1);
                writer.WriteLine("Units:");
                writer.RenderEndTag();

                if (_unitInfos != null)
                {

                    // The unit number runs from 1; it labels the box, looks up the position, names
                    // lamp images and picks the radio statistics.
                    for (int i = 1; i <= _unitInfos.Count(); i++)
                    {
                        UnitInfo ui = _unitInfos[i - 1];
                        writer.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, "ridge");
                        writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "inline-block");
                        writer.RenderBeginTag(HtmlTextWriterTag.Div);


                        writer.AddStyleAttribute(HtmlTextWriterStyle.WhiteSpace, "pre-line");
                        writer.AddStyleAttribute(HtmlTextWriterStyle.Margin, "0");
                        writer.RenderBeginTag(HtmlTextWriterTag.P);


                        writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");
                        writer.RenderBeginTag(HtmlTextWriterTag.Span);
                        writer.WriteLine("Unit #{0}", i);
                        writer.RenderEndTag();

                        // Position group derived from the device's per-position unit counts.
                        writer.WriteLine("Position: {0}", FindPositionFromIndex(i));

                        writer.Write("Status: ");
                        writer.AddStyleAttribute(HtmlTextWriterStyle.Color,
                            ui.TldUnitStatus == TldUnitStatus.Ok ? "green" : "red");
                        writer.RenderBeginTag(HtmlTextWriterTag.Span);
                        writer.WriteLine(ui.TldUnitStatus);
                        writer.RenderEndTag();


                        writer.WriteLine("Lanterns:");
                        // Unused inputs gathered across all boards of this unit and listed once
                        // after the lantern images.
                        List<CarteTeteInputStatusObject> inputs = new List<CarteTeteInputStatusObject>();
                        for (int d = 1; d <= ui.CarteTeteInfos.Count(); d++)
                        {
                            UnitInfo.TldCarteTeteInfos c = ui.CarteTeteInfos[d - 1];
                            // A lantern image is drawn only when the board reports at least one
                            // lamp.
                            if (c.LampStatus != null && c.LampStatus.Lamps != null && c.LampStatus.Lamps.Any())
                            {
                                var lvm = JlContext.ViewModels.CreateLanternViewModel(c.LampStatus.Lamps);
                                var lanternUserControl = new LanternUserControl()
                                {
                                    DataContext = lvm
                                };

                                var filename = RenderWpfControl(lanternUserControl, 47, 100,
                                    $"Lamp{i}{d}");
                                writer.AddAttribute(HtmlTextWriterAttribute.Src, filename);
                                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                                writer.RenderEndTag();
                            }


                            if (c.Inputs != null)
                            {
                                // Only inputs whose status is Unused count as available.
                                inputs.AddRange(c.Inputs.Inputs.Where(t => t.Status == InputStatus.Unused));
                            }
                        }

                        writer.WriteLine("<br />");

                        if (inputs.Any())
                        {
                            writer.Write("Available inputs: ");
                            // Types are deduplicated, so two unused inputs of the same type print
                            // once.
                            foreach (var t in inputs.Select(t => t.Type).Distinct())
                            {
                                writer.Write("{0} ", t);
                            }

                            writer.WriteLine("");
                        }

                        // Only the first GPS fix of the unit is printed.
                        if (ui.GpsPosition.Any())
                        {
                            writer.WriteLine("GPS:");
                            writer.WriteLine("Latitude: {0}", ui.GpsPosition.First().Latitude);
                            writer.WriteLine("Longitude: {0}", ui.GpsPosition.First().Longitude);
                        }
                        else
                        {
                            writer.WriteLine("GPS: Not Available");
                        }

                        if (ui.PowersRegIps.Any())
                        {
                            // SingleOrDefault throws if a unit holds more than one entry of the
                            // same power type, so each type must appear at most once.
                            var battery = ui.PowersRegIps.SingleOrDefault(t => t.Type == PowerTypeLogType.Battery);
                            var solar = ui.PowersRegIps.SingleOrDefault(t => t.Type == PowerTypeLogType.Solar);
                            if (battery != null)
                            {
                                writer.WriteLine("Battery: Voltage: {0}, Current: {1}", battery.VoltageString,
                                    battery.CurrentString);
                            }

                            if (solar != null)
                            {
                                writer.WriteLine("Solar: Voltage: {0}, Current: {1}", solar.VoltageString,
                                    solar.CurrentString);
                            }
                        }
                        else
                        {
                            writer.WriteLine("Powers: Not Available");
                        }

                        // The count check skips units without statistics; with three units and two
                        // entries, unit 3 gets no radio section.
                        if (_device.CommunicationSetting.Connectivity != ConnectivityType.AtSpeed &&
                            _statusComm != null &&
                            _statusComm.Count >= i) //since default mode doesn't write comms status.
                        {
                            TldStatusComm sc = _statusComm[i - 1];
                            writer.WriteLine("Radio Communication Status:");
                            writer.WriteLine("Request: {0} Response: {1}", sc.RequestCount, sc.ResponseCount);
                            writer.WriteLine("Good: {0} Bad: {1}", sc.ResponseSuccessCount, sc.ResponseFailCount);
                            writer.WriteLine("Retries: {0}", sc.Retries);
                            writer.WriteLine("RSSI: {0}", sc.Rssi);
                        }

                        // Closes the unit's paragraph, then its bordered box.
                        writer.RenderEndTag();
                        writer.RenderEndTag();
                    }
                }

                writer.RenderBeginTag(HtmlTextWriterTag.Hr);
                writer.RenderEndTag();

                writer.RenderBeginTag(HtmlTextWriterTag.H1);
                // The heading text depends on whether a phase plan log was found.
                if (_phasePlan == null)
                {
                    writer.WriteLine("Default Mode Active");
                }
                else
                {
                    writer.Write("Active Phase Plan:");
                }

                writer.RenderEndTag();

                if (_phasePlan != null)
                {
                    writer.AddStyleAttribute(HtmlTextWriterStyle.WhiteSpace, "pre-line");
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Margin, "0");
                    writer.RenderBeginTag(HtmlTextWriterTag.P);

                    writer.WriteLine("Name: {0}", WebUtility.HtmlEncode(_phasePlan.Name));
                    writer.WriteLine("{0} phase(s)", _phasePlan.Cycle.Count());
                    writer.RenderEndTag();

                    // The line is printed only when at least one warning time is nonzero; each
                    // value is divided by 1000 to show seconds and followed by ", ", the last one
                    // included.
                    if (_phasePlan.AdvanceWarningTime.Where(adv => adv != 0).Any())
                    {
                        writer.Write("Advance Warning: ");
                        foreach (var adv in _phasePlan.AdvanceWarningTime)
                        {
                            writer.Write("{0}s, ", adv / 1000);
                        }

                        writer.WriteLine("");
                    }


                    for (int i = 1; i <= _phasePlan.Cycle.Count(); i++)
                    {
                        TldPhase phase = _phasePlan.Cycle[i - 1];
                        writer.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, "ridge");
                        writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "inline-block");
                        writer.RenderBeginTag(HtmlTextWriterTag.Div);

                        writer.AddStyleAttribute(HtmlTextWriterStyle.WhiteSpace, "pre-line");
                        writer.AddStyleAttribute(HtmlTextWriterStyle.Margin, "0");
                        writer.RenderBeginTag(HtmlTextWriterTag.P);
                        writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");
                        writer.RenderBeginTag(HtmlTextWriterTag.Span);
                        writer.WriteLine("Phase #{0}", i);
                        writer.RenderEndTag();


                        // Half-size intersection drawn with the phase's movements; the third
                        // argument is true when MinGreen or the first MaxGreens value is nonzero.
                        var ic2 = new IntersectionUserControl
                        {
                            DrivingSide = _device.DrivingSide,
                            Pattern = _device.Pattern,
                            CurrentPhase = TldPhaseViewModel.OldStylePhaseFromMovement(_device.DrivingSide,
                                phase.MovementsField,
                                phase.MinGreen != 0 || phase.MaxGreens[0] != 0),
                            Width = width / 2,
                            Height = height / 2
                        };

                        var filename2 = RenderWpfControl(ic2, width / 2, height / 2,
                            $"Phase{i}");
                        writer.AddAttribute(HtmlTextWriterAttribute.Src, filename2);
                        writer.RenderBeginTag(HtmlTextWriterTag.Img);
                        writer.RenderEndTag();
                        writer.WriteLine("<br />");

                        writer.WriteLine("Activation Type: {0}", phase.ActivationType);
                        writer.WriteLine("Actuators: {0}", phase.ActuatorsField);
                        // Timing values are divided by 1000 and labelled in seconds.
                        writer.WriteLine("Min Green: {0}s", phase.MinGreen / 1000);
                        writer.WriteLine("Max Green: {0}s", phase.MaxGreens[0] / 1000);
                        writer.WriteLine("Passage: {0}s", phase.Passage / 1000);
                        writer.WriteLine("Yellow: {0}s", phase.Yellow / 1000);
                        writer.WriteLine("Red Clearance: {0}s", phase.RedClearance / 1000);
                        writer.WriteLine("Preemption: {0}", phase.PreemptionTimings);

                        writer.RenderEndTag();
                        writer.RenderEndTag();
                    }
                }


                // Closes the padded content div.
                writer.RenderEndTag();


                // Closes body, then html.
                writer.RenderEndTag();
                writer.RenderEndTag();
            }

            // Same file-time prefix as the images, so a second report for the same moment
            // overwrites this page.
            fileName = Path.Combine(Path.GetTempPath(), $"TLDReport{_dateTime.ToFileTimeUtc()}.html");
            using (var page = new StreamWriter(fileName))
            {
                page.Write(sb.ToString());
            }

            // UseShellExecute opens the page with whatever the system associates with .html rather
            // than running it as a program.
            Process.Start(new ProcessStartInfo
            {
                FileName = fileName,
                UseShellExecute = true
            });
        }

        /// <summary>
        /// Runs four queries one after another; when a query returns null, its field keeps its
        /// earlier value.
        /// </summary>
        public async Task GetLogs()
        {
            var log = await JlContext.Client.GetLog(_device.Id, DeviceLogType.Status, _dateTime, false);
            if (log != null)
            {
                // The status log value is converted to DeviceState by its numeric value.
                _deviceState = (DeviceState)Enum.ToObject(typeof(DeviceState), log.Value);
            }

            log = await JlContext.Client.GetLog(_device.Id, DeviceLogType.UnitsInfos, _dateTime, false);
            if (log != null)
            {
                // The remaining logs carry JSON text, so Value is cast to string before
                // deserializing.
                _unitInfos = JsonConvert.DeserializeObject<List<UnitInfo>>((string)log.Value);
            }

            log = await JlContext.Client.GetLog(_device.Id, DeviceLogType.PhasePlan, _dateTime, false);
            if (log != null)
            {
                _phasePlan = JsonConvert.DeserializeObject<TldPhasePlan>((string)log.Value);
            }

            log = await JlContext.Client.GetLog(_device.Id, DeviceLogType.TldStatusComm, _dateTime, false);
            if (log != null)
            {
                _statusComm = JsonConvert.DeserializeObject<List<TldStatusComm>>((string)log.Value);
            }
        }

        public string RenderWpfControl(Control control, int width, int height, string fileNameAppend)
        {
            // Hosting the control in a window source puts it into a live visual tree so templates
            // and layout apply before capture.
            HwndSource s = new HwndSource(new HwndSourceParameters());
            s.RootVisual = control;
            RenderTargetBitmap renderBitmap;
            // The source is disposed once rendering ends; the bitmap keeps its pixels.
            using (s)
            {
                // Measure with unlimited space, then Arrange at the requested size, which sets
                // ActualWidth and ActualHeight.
                control.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                control.Arrange(new Rect(0, 0, width, height));
                // An empty action at Render priority blocks until the dispatcher has run all work
                // queued at higher priority, such as bindings, so the capture shows finished
                // content.
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Render, new Action(() => { }));

                // Create a render bitmap and push the surface to it
                renderBitmap = new RenderTargetBitmap((int)control.ActualWidth,
                    (int)control.ActualHeight,
                    96, 96, PixelFormats.Pbgra32);
                // At 96 DPI one device-independent unit is one pixel, so the bitmap matches the
                // arranged size.
                renderBitmap.Render(control);
            }

            // Create a JPG encoder
            var jpgEncoder = new JpegBitmapEncoder();
            // The bitmap becomes the encoder's single frame.
            jpgEncoder.Frames.Add(BitmapFrame.Create(renderBitmap));
            // Save the rendered image to a jpeg file
            var filename = $"{_dateTime.ToFileTimeUtc()}{fileNameAppend}.jpg";
            using (FileStream outFileStream = File.OpenWrite(Path.Combine(Path.GetTempPath(), filename)))
            {
                jpgEncoder.Save(outFileStream);
            }

            // Bare name, so callers must keep the HTML page in the same temp folder.
            return filename;
        }

        /// <summary>
        /// Returns the 1-based position for a 1-based unit index by adding up unit counts for
        /// positions 1 to 4. With counts [2,1,0,3], units 1-2 give 1, unit 3 gives 2 and units 4-6
        /// give 4; any index past the total falls back to 1.
        /// </summary>
        public int FindPositionFromIndex(int idx)
        {
            int count = 0;
            // Reads indices 0 to 3, so UnitsPositions needs at least four entries.
            for (int i = 0; i < 4; i++)
            {
                count += _device.UnitsPositions[i];
                if (idx <= count)
                {
                    return i + 1;
                }
            }

            return 1;
        }
    }
}

/*
 * Builds a printable flow document that reports one sign's maintenance snapshot. The constructor
 * reads each status group from the maintenance object and fills the named paragraphs and table row
 * groups declared in the markup. When a group's data is absent, its section is removed, so the
 * report shows only what was reported. The general status supplies the header, message, error,
 * power, illumination and temperature text, plus a rendered preview of the current message. Pixel
 * failures get a magnified map and one table per failure condition, built by
 * GetFailedPixelsRowGroup. Fans, sensors, power entries, modules and doors each get rows from a
 * helper that appends to a row group, and all of this happens once, at construction.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.Views.Documents;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BelteDex.JamLogic.Client.WpfInterface.Converters;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.NTCIPEntry;
using BelteDex.Imaging;
using BelteDex.Utilities;

/// <summary>
///     Interaction logic for VmsReportDocument.xaml
/// </summary>
public partial class VmsReportDocument
{
    /// <summary>
    /// Expects non-null device and maintenance arguments. Each status part read from maintenance
    /// may be null, and that decides whether its section is filled or removed.
    /// </summary>
    public VmsReportDocument(VmsDevice device, VmsMaintenance maintenance)
    {
        // Must run first, because every named paragraph, table, grid and section used below is
        // created by the markup here.
        this.InitializeComponent();

        this.DeviceNameRun.Text = device.Name;

        // All parts are read once up front. Each branch below checks only its own part, so a
        // missing part removes only its own section.
        var status = maintenance.VmsStatus;
        var pixelStatus = maintenance.PixelStatus;
        var fanStatus = maintenance.FanStatus;
        var lightSensorsStatus = maintenance.LightSensorStatus;
        var humiditySensorsStatus = maintenance.HumiditySensorStatus;
        var temperatureSensorsStatus = maintenance.TemperatureSensorStatus;
        var powerSensorsStatus = maintenance.PowerStatus;

        if (status != null)
        {
            // header info
            this.ReportDate.Text = string.Format("{0:D} {0:T}", JlContext.Client.ToLocalTime(status.ReportUtcDateTime));
            this.GlobalTimeParagraph.Inlines.Add(
                $"{LocalizationResource.UtcTime}: {status.DeviceUtcDateTime:D} {status.DeviceUtcDateTime:T}");
            this.LocalTimeParagraph.Inlines.Add(
                $"{LocalizationResource.LocalTime}: {status.DeviceLocalDateTime:D} {status.DeviceLocalDateTime:T}");

            // general info
            this.SignTypeParagraph.Inlines.Add(LocalizationResource.Type + ": " + status.SignType);
            // Printed as height by width, so a sign of 27 rows and 105 columns shows 27x105.
            this.DimensionsParagraph.Inlines.Add(LocalizationResource.Dimensions + ": " + status.SignHeightPixels +
                                                 "x" + status.SignWidthPixels);
            this.MessageNameParagraph.Inlines.Add(LocalizationResource.Name + ": " + status.Message.Name);
            // A converter written for bindings is called directly, with null target type,
            // parameter and culture. Its object result is cast to string, so it must return a
            // string for this input.
            this.TimeRemainingParagraph.Inlines.Add(LocalizationResource.TimeRemaining + ": " +
                                                    (string)new MessageTimeRemainingToTextConverter().Convert(
                                                        status.MessageTimeRemaining, null, null, null));
            this.MessageTypeParagraph.Inlines.Add(LocalizationResource.Source + ": " + status.MessageType);
            this.MessageSourceModeParagraph.Inlines.Add(LocalizationResource.Mode + ": " + status.MessageSourceMode);

            // error status
            this.ShortErrosStatusParagraph.Inlines.Add(LocalizationResource.VMS + ": " +
                                                       ((string)new ShortErrorStatusToTextConverter().Convert(
                                                           status.ShortErrorStatus, null, null, null)).Trim());
            this.ControllerErrorStatusParagraph.Inlines.Add(LocalizationResource.Controller + ": " +
                                                            (string)new ControllerErrorStatusToTextConverter().Convert(
                                                                status.ControllerErrorStatus, null, null, null));
            this.MessageActivationErrorParagraph.Inlines.Add(LocalizationResource.Activation + ": " +
                                                             (string)new MessageActivationErrorToTextConverter()
                                                                 .Convert(status.MessageActivationError, null, null,
                                                                     null));

            // getting message preview image
            var multiSequence = new MultiEngine.Sequence(device.MultiParameters, device.VmsTemplate);
            // The message script and its graphics are loaded into a sequence built from the
            // device's parameters and template. DrawForTime(0) then renders the state at time
            // zero, so a message that changes over time previews only that first moment.
            multiSequence.LoadScript(status.Message.Script, status.Message.Graphics.ToList(), true);
            // Renders at scale 3 and returns the resulting pixel size through the out parameters,
            // which the bitmap creation below depends on.
            var multiImage = MultiControl.WPF.Controls.VmsControl.CreateBitmapFrameFromMulti(
                multiSequence.DrawForTime(0),
                device.VmsTemplate,
                device.MultiParameters,
                true,
                3,
                out int previewWidth,
                out int previewHeight);

            // Bgra32 uses four bytes per pixel, hence a stride of previewWidth * 4. At 96 DPI one
            // pixel equals one device-independent unit, so the source's Width and Height equal the
            // pixel counts.
            var messagePreviewImageSource = BitmapSource.Create(
                previewWidth,
                previewHeight,
                96,
                96,
                System.Windows.Media.PixelFormats.Bgra32,
                null,
                multiImage,
                previewWidth * 4);
            // The grid is set to twice the bitmap size, so the brush stretches the preview to
            // double size.
            this.MessagePreviewGrid.Width = messagePreviewImageSource.Width * 2;
            this.MessagePreviewGrid.Height = messagePreviewImageSource.Height * 2;
            this.MessagePreviewImage.Fill = new System.Windows.Media.ImageBrush(messagePreviewImageSource);
            
            // time
            this.UpTimeParagraph.Inlines.Add(LocalizationResource.UpTime + ": " +
                                             (status.SysUpTime == null
                                                 ? "N/A"
                                                 : new TimeSpan(0, 0, (int)(status.SysUpTime.Value / 100)).ToString()));

            // power
            this.SignVoltsParagraph.Inlines.Add(LocalizationResource.Batteries + ": " +
                                                (status.SignPower.Voltage == null || status.SignPower.Voltage == 0f
                                                    ? "N/A"
                                                    : status.SignPower.VoltageString));
            // As for the batteries, a null or zero reading prints N/A instead of a voltage figure.
            this.LineVoltsParagraph.Inlines.Add(LocalizationResource.Line + ": " +
                                                (status.LinePower.Voltage == null || status.LinePower.Voltage == 0f
                                                    ? "N/A"
                                                    : status.LinePower.VoltageString));
            this.PowerSourceParagraph.Inlines.Add(LocalizationResource.Source + ": " + status.PowerSource);
            // The mode line is added only when a value is present. Casting to DmsIllumControl
            // prints the enum member name, or the plain number when no member matches.
            if (status.IlluminationControl != null)
            {
                this.IllumControlParagraph.Inlines.Add(LocalizationResource.Mode + ": " +
                                                       (DmsIllumControl)status.IlluminationControl);
            }

            // illumination
            this.PhotocellParagraph.Inlines.Add(LocalizationResource.Photocell + ": " +
                                                (string)new PhotocellToPercentConverter().Convert(status, null, null,
                                                    null));
            // Added only when a value is present. The nullable value is cast to int before
            // conversion, while the photocell converter above receives the whole status object.
            if (status.IlluminationLightOutputStatus != null)
            {
                this.IllumLightOutputStatusParagraph.Inlines.Add(LocalizationResource.Output + ": " +
                                                                 (string)new IllumOutputToPercentConverter().Convert(
                                                                     (int)status.IlluminationLightOutputStatus, null,
                                                                     null, null));
            }

            // temperature
            this.TempMaxSignHousingParagraph.Inlines.Add(LocalizationResource.Sign + ": " +
                                                         status.TempMaxSignHousing);
            this.TempMaxCtrlCabinetParagraph.Inlines.Add(LocalizationResource.Controller + ": " +
                                                         status.TempMaxCtrlCabinet);
            this.TempMaxAmbientParagraph.Inlines.Add(LocalizationResource.Ambient + ": " +
                                                     status.TempMaxAmbient);
        }
        else
        {
            // Without general status, the whole status section is dropped rather than left with
            // empty paragraphs. FindName looks up the element by the name declared in the markup.
            this.Blocks.Remove((Section)this.FindName("StatusSection"));
        }

        // There are three cases. A non-empty list builds the map and the tables, an empty list
        // keeps the section with an all-working note, and null removes the section.
        if (pixelStatus != null && pixelStatus.Any())
        {
            // header info
            this.DefectivePixelsHeader.Inlines.Add(new LineBreak());
            // The localized format string receives the number of failure entries as its first
            // argument.
            this.DefectivePixelsHeader.Inlines.Add(
                String.Format(LocalizationResource.DetectedXDefectivePixels, pixelStatus.Count()));

            // creating in-depth preview of defective pixels
            var clone = device.VmsTemplate.Clone();
            // The template is cloned before switching to 24-bit color, so the device's own
            // template keeps its scheme.
            clone.ColorScheme = DmsColorScheme.Color24Bit;
            var multiSequence =
                new MultiEngine.Sequence(device.MultiParameters, clone);

            // Turns the failure list into Graphic objects, using the sign's width, height and
            // character width.
            var converter = new DefectivePixelsToGraphicDictionaryConverter(
                device.VmsTemplate.Width,
                device.VmsTemplate.Height,
                device.VmsTemplate.CardWidth);
            // The script refers to graphics 1 to 5 by number, which are taken from the list the
            // converter returns. The result is drawn at time zero below.
            multiSequence.LoadScript("[pt10o0][g1][g2][g3][g4][g5]",
                (List<Graphic>)converter.Convert(
                    pixelStatus, null, null, null), true);

            // Parameters are cloned, so clearing SupportedColors affects only this rendering and
            // leaves the device's parameters unchanged.
            var multiParameters = device.MultiParameters.Clone();
            if (multiParameters.SupportedColors != null && multiParameters.SupportedColors.Any())
            {
                multiParameters.SupportedColors = null;
            }

            // Drawn at scale 1 with the cloned 24-bit template and the cloned parameters. The
            // width and height returned here are the frame size before any enlargement.
            uint[] pixels = MultiControl.WPF.Controls.VmsControl.CreateBitmapFrameFromMulti(
                multiSequence.DrawForTime(0),
                clone,
                multiParameters,
                true,
                1,
                out int width,
                out int height);

            // Ratios for the outer scaling call, whose target size is width * 2 by height * 2.
            ushort xRatio = 2;
            ushort yRatio = 2;

            // Two scaling calls are nested: the inner one takes the raw frame, and the outer one
            // resizes that result to the doubled size. BitmapSource.Create below reads width * 4
            // by height * 4 Bgra32 pixels from this array.
            var multiBitmap = GraphicUtility.ScaleImagePixels(GraphicUtility.ScaleImagePixels(pixels, width, height),
                width * xRatio, height * yRatio);

            // The stride is the row width in pixels times 4 bytes. A frame 100 pixels wide gives
            // rows of 400 pixels and a stride of 1600 bytes.
            var defectivePixelsImageSource = BitmapSource.Create(
                width * 4,
                height * 4,
                96,
                96,
                System.Windows.Media.PixelFormats.Bgra32,
                null,
                multiBitmap,
                width * 4 * 4);
            this.DefectivePixelsPreviewGrid.Width = defectivePixelsImageSource.Width * 2;
            this.DefectivePixelsPreviewGrid.Height = defectivePixelsImageSource.Height * 2;
            this.DefectivePixelsPreviewImage.Fill = new System.Windows.Media.ImageBrush(defectivePixelsImageSource);
            // NearestNeighbor keeps each pixel a hard-edged block when the brush stretches the
            // image to the doubled grid, so failed pixels are not blurred into their neighbours.
            this.DefectivePixelsPreviewImage.SetValue(RenderOptions.BitmapScalingModeProperty,
                BitmapScalingMode.NearestNeighbor);

            // getting list of stuck off pixels
            var temp = this.GetFailedPixelsRowGroup(pixelStatus, PixelStatus.StuckOn, device.VmsTemplate.CardWidth,
                device.VmsTemplate.CardHeight);
            // Each of the five failure conditions follows the same pattern. An empty row group
            // means no pixel had that status, so the matching subsection is removed instead of
            // showing an empty table.
            if (temp.Rows.Count == 0)
            {
                this.DefectivePixelsSection.Blocks.Remove((Section)this.FindName("StuckOffSection"));
            }
            else
            {
                this.StuckOffPixelsTable.RowGroups.Add(temp);
            }

            // getting list of stuck on pixels
            temp = this.GetFailedPixelsRowGroup(pixelStatus, PixelStatus.StuckOff, device.VmsTemplate.CardWidth,
                device.VmsTemplate.CardHeight);
            if (temp.Rows.Count == 0)
            {
                this.DefectivePixelsSection.Blocks.Remove((Section)this.FindName("StuckOnSection"));
            }
            else
            {
                this.StuckOnPixelsTable.RowGroups.Add(temp);
            }

            // getting list of mechanical error pixels
            temp = this.GetFailedPixelsRowGroup(pixelStatus, PixelStatus.MechanicalError,
                device.VmsTemplate.CardWidth, device.VmsTemplate.CardHeight);
            if (temp.Rows.Count == 0)
            {
                this.DefectivePixelsSection.Blocks.Remove((Section)this.FindName("MechanicalErrorSection"));
            }
            else
            {
                this.MechanicalErrorPixelsTable.RowGroups.Add(temp);
            }

            // getting list of column error pixels
            temp = this.GetFailedPixelsRowGroup(pixelStatus, PixelStatus.ColumnError, device.VmsTemplate.CardWidth,
                device.VmsTemplate.CardHeight);
            if (temp.Rows.Count == 0)
            {
                this.DefectivePixelsSection.Blocks.Remove((Section)this.FindName("ColumnErrorSection"));
            }
            else
            {
                this.ColumnErrorPixelsTable.RowGroups.Add(temp);
            }

            // getting list of unknown error pixels
            temp = this.GetFailedPixelsRowGroup(pixelStatus, PixelStatus.Unknown, device.VmsTemplate.CardWidth,
                device.VmsTemplate.CardHeight);
            if (temp.Rows.Count == 0)
            {
                this.DefectivePixelsSection.Blocks.Remove((Section)this.FindName("UnknownErrorSection"));
            }
            else
            {
                this.UnknownErrorPixelsTable.RowGroups.Add(temp);
            }
        }
        else if (pixelStatus != null && !pixelStatus.Any())
        {
            // An empty list means the device reported no failed pixels. The header says so, all
            // five condition subsections are removed and the preview grid is hidden.
            this.DefectivePixelsHeader.Inlines.Add(new LineBreak());
            this.DefectivePixelsHeader.Inlines.Add(LocalizationResource.AllPixelsWorking);
            this.DefectivePixelsSection.Blocks.Remove((Section)this.FindName("StuckOffSection"));
            this.DefectivePixelsSection.Blocks.Remove((Section)this.FindName("StuckOnSection"));
            this.DefectivePixelsSection.Blocks.Remove((Section)this.FindName("MechanicalErrorSection"));
            this.DefectivePixelsSection.Blocks.Remove((Section)this.FindName("ColumnErrorSection"));
            this.DefectivePixelsSection.Blocks.Remove((Section)this.FindName("UnknownErrorSection"));
            // Hidden rather than Collapsed, so the grid still takes up its layout space.
            this.DefectivePixelsPreviewGrid.Visibility = System.Windows.Visibility.Hidden;
        }
        else
        {
            // Null pixel data means none was reported, so the whole defective-pixel section is
            // removed.
            this.Blocks.Remove((Section)this.FindName("DefectivePixelsSection"));
        }

        // Fans, sensors and power entries follow one rule: rows are added only for a non-null,
        // non-empty list, and otherwise the section is removed.
        if (fanStatus != null && fanStatus.Any())
        {
            // adding climate control rows
            this.AddClimateControlRows(fanStatus);
        }
        else
        {
            this.Blocks.Remove((Section)this.FindName("FanStatusSection"));
        }

        if (lightSensorsStatus != null && lightSensorsStatus.Any())
        {
            // adding light sensors rows
            this.AddLightSensorsStatusRows(lightSensorsStatus);
        }
        else
        {
            this.Blocks.Remove((Section)this.FindName("LightSensorsStatusSection"));
        }

        if (humiditySensorsStatus != null && humiditySensorsStatus.Any())
        {
            // adding humidity sensors rows
            this.AddHumiditySensorsStatusRows(humiditySensorsStatus);
        }
        else
        {
            this.Blocks.Remove((Section)this.FindName("HumiditySensorsStatusSection"));
        }

        if (temperatureSensorsStatus != null && temperatureSensorsStatus.Any())
        {
            // adding temperature sensors rows
            this.AddTemperatureSensorsStatusRows(temperatureSensorsStatus);
        }
        else
        {
            this.Blocks.Remove((Section)this.FindName("TemperatureSensorsStatusSection"));
        }

        if (powerSensorsStatus != null && powerSensorsStatus.Any())
        {
            // adding power sensors rows
            this.AddPowerSensorsStatusRows(powerSensorsStatus);
        }
        else
        {
            this.Blocks.Remove((Section)this.FindName("PowerSensorsStatusSection"));
        }

        // Module rows come from the device itself, not from the maintenance snapshot.
        if (device.Module != null && device.Module.Any())
        {
            // add module sensors rows
            this.AddModuleRows(device.Module);
        }
        else
        {
            this.Blocks.Remove((Section)this.FindName("ModuleSection"));
        }

        // A null or zero bitfield removes the door section. A non-zero value becomes one row
        // listing the flagged doors.
        if (maintenance.DoorBitfield != null && maintenance.DoorBitfield != 0)
        {
            // adding door rows
            this.AddDoorRows((long)maintenance.DoorBitfield);
        }
        else
        {
            this.Blocks.Remove((Section)this.FindName("DoorStatusSection"));
        }
    }

    /// <summary>
    /// Lists the pixels that have the given status, four per table row. Each cell shows the pixel's
    /// coordinates, then its character cell and its position within that cell. An empty result has
    /// no rows, which the constructor uses to drop the subsection.
    /// </summary>
    private TableRowGroup GetFailedPixelsRowGroup(IEnumerable<PixelFailureEntry> pixels, PixelStatus condition,
        int characterWidthPixels, int characterHeightPixels)
    {
        var i = 0;
        var rowGroup = new TableRowGroup();
        var row = new TableRow();
        foreach (var pixel in pixels.Where(pixel => pixel.Status == condition))
        {
            i++;
            // Ceiling division maps X to the character column that contains it, counting from 1.
            // With a character width of 5, X 10 gives column 2 and X 11 gives column 3.
            var col = pixel.X % characterWidthPixels > 0
                ? pixel.X / characterWidthPixels + 1
                : pixel.X / characterWidthPixels;
            // The same ceiling division gives the character row, using the character height.
            var r = pixel.Y % characterHeightPixels > 0
                ? pixel.Y / characterHeightPixels + 1
                : pixel.Y / characterHeightPixels;
            var colOffset = pixel.X - ((col - 1) * characterWidthPixels);
            // The pixel's position inside its character, counted row by row. With character width
            // 5 and height 7, X 12 and Y 9 give column 3 and row 2, colOffset 12 - 10 = 2, and
            // rowOffset (9 - 7 - 1) * 5 + 2 = 7.
            var rowOffset = ((pixel.Y - ((r - 1) * characterHeightPixels) - 1) * characterWidthPixels) + colOffset;
            string offset = $"C{col},{r} P{rowOffset}";
            // For that example the cell reads "12,9 C3,2 P7".
            row.Cells.Add(new TableCell(new Paragraph(new Run(pixel.X + "," + pixel.Y + " " + offset))));

            // Every fourth matching pixel closes the current row and starts a new one.
            if (i % 4 == 0)
            {
                rowGroup.Rows.Add(row);
                row = new TableRow();
            }
        }

        // A partly filled last row is added as well. When the count is a multiple of four,
        // including zero, the open row is empty and is left out.
        if (i % 4 > 0)
        {
            rowGroup.Rows.Add(row);
        }

        return rowGroup;
    }

    /// <summary>
    /// Adds one row per fan: description, status, ON or OFF from IsOn, then type. The cell order
    /// has to match the columns of the markup table.
    /// </summary>
    private void AddClimateControlRows(IEnumerable<FanEntry> fans)
    {
        foreach (var fan in fans)
        {
            var row = new TableRow();
            row.Cells.Add(new TableCell(new Paragraph(new Run(fan.Description))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(fan.Status.ToString()))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(fan.IsOn ? "ON" : "OFF"))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(fan.Type.ToString()))));
            this.FanStatusRowGroup.Rows.Add(row);
        }
    }

    private void AddLightSensorsStatusRows(IEnumerable<LightSensorEntry> lights)
    {
        foreach (var light in lights)
        {
            var row = new TableRow();
            row.Cells.Add(new TableCell(new Paragraph(new Run(light.Description))));
            // Readings use the invariant culture, so decimals print with a period regardless of
            // the user's locale.
            row.Cells.Add(new TableCell(new Paragraph(new Run(light.CurrentReading.ToString(System.Globalization.CultureInfo.InvariantCulture)))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(light.Status.ToString()))));
            this.LightSensorsStatusRowGroup.Rows.Add(row);
        }
    }

    private void AddHumiditySensorsStatusRows(IEnumerable<HumiditySensorEntry> humiditySensors)
    {
        foreach (var hum in humiditySensors)
        {
            var row = new TableRow();
            row.Cells.Add(new TableCell(new Paragraph(new Run(hum.Description))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(hum.CurrentReading.ToString(System.Globalization.CultureInfo.InvariantCulture)))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(hum.Status.ToString()))));
            this.HumiditySensorsStatusRowGroup.Rows.Add(row);
        }
    }

    private void AddTemperatureSensorsStatusRows(IEnumerable<TemperatureSensorEntry> temperatureSensors)
    {
        foreach (var temp in temperatureSensors)
        {
            var row = new TableRow();
            row.Cells.Add(new TableCell(new Paragraph(new Run(temp.Description))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(temp.CurrentReading.ToString(System.Globalization.CultureInfo.InvariantCulture)))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(temp.Status.ToString()))));
            this.TemperatureSensorsStatusRowGroup.Rows.Add(row);
        }
    }

    private void AddPowerSensorsStatusRows(IEnumerable<PowerEntry> powerSensors)
    {
        foreach (var power in powerSensors)
        {
            var row = new TableRow();
            row.Cells.Add(new TableCell(new Paragraph(new Run(power.Description))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(power.Type.ToString()))));
            // The voltage cell is added only when a value exists, so such a row can hold fewer
            // cells than rows that have both readings.
            if (power.Voltage != null)
            {
                // Zero prints N/A. Any other value is divided by 100 and formatted with two
                // decimals, so 1250 becomes 12.50, with separators taken from the current culture.
                row.Cells.Add(
                    new TableCell(
                        new Paragraph(new Run(power.Voltage == 0
                            ? "N/A"
                            : (string.Format(((power.Voltage ?? 0) / 100.0).ToString("N2"))))))
                );
            }

            // Current follows the same null, zero and divide-by-100 rules as voltage.
            if (power.Current != null)
            {
                row.Cells.Add(
                    new TableCell(
                        new Paragraph(new Run(power.Current == 0
                            ? "N/A"
                            : (string.Format(((power.Current ?? 0) / 100.0).ToString("N2"))))))
                );
            }

            row.Cells.Add(new TableCell(new Paragraph(new Run(power.Status.ToString()))));
            this.PowerSensorsStatusRowGroup.Rows.Add(row);
        }
    }

    /// <summary>
    /// Adds one row per module: model, make, type and version.
    /// </summary>
    private void AddModuleRows(IEnumerable<Module> modules)
    {
        foreach (var module in modules)
        {
            var row = new TableRow();
            row.Cells.Add(new TableCell(new Paragraph(new Run(module.Model))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(module.Make))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(module.Type.ToString()))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(module.Version))));
            this.ModuleRowGroup.Rows.Add(row);
        }
    }

    /// <summary>
    /// Collects the numbers of the set bits into one comma-separated cell, numbering doors from 1.
    /// </summary>
    private void AddDoorRows(long doorBitfield)
    {
        var row = new TableRow();
        var doors = new System.Text.StringBuilder();
        for (var i = 0; i < 32; i++)
        {
            // When bit i is set, door i + 1 is listed, so the value 5 (binary 101) produces "1,
            // 3".
            if ((doorBitfield & (1 << i)) > 0)
            {
                // A separator goes before every number except the first.
                if (doors.Length > 0)
                {
                    doors.Append(", ");
                }

                doors.Append((i + 1).ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        // This adds a single row, however many doors are listed.
        row.Cells.Add(new TableCell(new Paragraph(new Run(doors.ToString()))));
        this.DoorStatusRow.Rows.Add(row);
    }
}

/*
 * Tests the static log-file decoder on small files written to the temp folder. A header that opens
 * with one of the two four-byte tags is read into device type, card id and numeric fields, and the
 * bytes after the header are kept as raw data. Any other tag, or a .txt extension, gives null.
 */
using System.IO;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.Tests.Client;

public class UsbLoggerFileDecodeTests
{
    /// <summary>
    /// Writes the bytes to a new, randomly named .log file in the temp folder and returns its path;
    /// UsbRadarLoggerRowsTests builds its files with it too.
    /// </summary>
    internal static string Write(byte[] bytes)
    {
        var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".log");
        File.WriteAllBytes(path, bytes);
        return path;
    }

    [Fact]
    public void Decode_UsbLoggerHeader_ReadsBigEndianFieldsAndKeepsTheRestRaw()
    {
        // "JLHB", version 2, type Houston, card 0x0102, speed unit 1, stamp 5, sensitivity 3, data.
        var path = Write(new byte[] { (byte)'J', (byte)'L', (byte)'H', (byte)'B', 0, 2, 0, 1, 1, 2, 0, 1, 0, 5, 0, 3, 9, 8 });

        var decoded = UsbLoggerFileDecodeObject.Decode(path);

        Assert.Equal(ContainerType.UsbRadarLogger, decoded.DeviceType);
        Assert.Equal(UsbLoggerLogType.Houston, decoded.FileType);
        // The card id bytes 1 and 2, read big-endian, give 1 × 256 + 2 = 258, which the decoder
        // returns as a decimal string.
        Assert.Equal("258", decoded.CardId);
        Assert.Equal(new ushort[] { 2, 1, 5, 3 }, new[] { decoded.FileVersion, decoded.SpeedUnit, decoded.StampPeriod, decoded.Sensitivity });
        Assert.Equal(new byte[] { 9, 8 }, decoded.RawData);
    }

    [Fact]
    public void Decode_StandaloneHeader_ReadsAnEightCharacterCardId()
    {
        // Here the card id is the eight ASCII characters after the first eight bytes; RawData is
        // expected empty, so the header also takes the six bytes that follow.
        var bytes = new byte[] { (byte)'S', (byte)'T', (byte)'H', (byte)'B', 0, 1, 0, 0 }
            .Concat("AB123456"u8.ToArray()).Concat(new byte[] { 0, 2, 0, 1, 0, 4 }).ToArray();

        var decoded = UsbLoggerFileDecodeObject.Decode(Write(bytes));

        Assert.Equal(ContainerType.RadarDataLogger, decoded.DeviceType);
        Assert.Equal("AB123456", decoded.CardId);
        Assert.Empty(decoded.RawData);
    }

    [Fact]
    public void Decode_OtherHeaderOrExtension_GivesNull()
    {
        Assert.Null(UsbLoggerFileDecodeObject.Decode(Write(new byte[] { (byte)'X', (byte)'X', (byte)'H', (byte)'B', 0, 1, 0, 0, 0, 0, 0 })));
        // ChangeExtension only changes the path string, so the .txt file itself is written on the
        // next line.
        var notLog = Path.ChangeExtension(Write(new byte[12]), ".txt");
        File.WriteAllBytes(notLog, new byte[12]);
        Assert.Null(UsbLoggerFileDecodeObject.Decode(notLog));
    }

    [Fact]
    public void Decode_OtherHeader_LeavesTheFileFree()
    {
        var path = Write(new byte[] { (byte)'X', (byte)'X', (byte)'H', (byte)'B', 0, 1, 0, 0, 0, 0, 0 });

        Assert.Null(UsbLoggerFileDecodeObject.Decode(path));

        // Opening with FileShare.None throws if the decoder still holds a handle, so this checks
        // that the null path closes the file.
        File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
    }
}

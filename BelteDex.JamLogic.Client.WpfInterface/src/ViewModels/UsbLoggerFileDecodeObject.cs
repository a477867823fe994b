using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels;

/// <summary>
/// Represents the object stored in the .log files.
/// </summary>
public sealed class UsbLoggerFileDecodeObject
{
    /// <summary>
    /// Expects a .log file and processes it, if the file is a .log file.
    /// </summary>
    /// <param name="strFilePath">string. Path to a .log file.</param>
    /// <returns>The decoded object or null.</returns>
    public static UsbLoggerFileDecodeObject Decode(string strFilePath)
    {
        // check if file exists and if it is a .log file
        if (File.Exists(strFilePath) && !strFilePath.ToUpper().Contains(".LOG"))
        {
            // Only an existing file whose path lacks ".log" is rejected here; a missing file
            // passes on and fails when opened, which the catch below turns into null.
            return null;
        }

        // Start decoding!
        try
        {
            return new UsbLoggerFileDecodeObject(strFilePath);
        }
        catch (Exception)
        {
            // Any read or format failure, including a bad header, surfaces to callers as null
            // rather than an exception.
            return null;
        }
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UsbLoggerFileDecodeObject"/>.
    /// Creates a decoded logger file object. File has to be a valid .log file.
    /// </summary>
    /// <param name="strFilePath">Filepath of a .log file.</param>
    private UsbLoggerFileDecodeObject(string strFilePath)
    {
        FilePath = strFilePath;
        // The reader is also closed here, so the file is released when the header reads throw.
        var r = new BinaryReaderEx(File.Open(strFilePath, FileMode.Open, FileAccess.Read, FileShare.Read));
        try
        {
            Deserialize(r);
        }
        finally
        {
            r.Close();
        }
    }

    /// <summary>
    /// Gets or sets a value indicating what kind the data in this file is.
    /// </summary>
    public ContainerType DeviceType { get; set; }

    /// <summary>
    /// Gets or sets the filepath of this logger file.
    /// </summary>
    public string FilePath { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the version of this file.
    /// </summary>
    public ushort FileVersion { get; set; }

    /// <summary>
    /// Gets or sets a value indicating what kind the data in this file is.
    /// </summary>
    public UsbLoggerLogType FileType { get; set; }

    /// <summary>
    /// Gets or sets the unique identifier of the usb stick.
    /// </summary>
    public string CardId { get; set; }

    public ushort SpeedUnit { get; set; }

    public ushort StampPeriod { get; set; }

    public ushort Sensitivity { get; set; }

    public List<byte> RawData { get; set; }

    private void Deserialize(BinaryReaderEx r)
    {
        var h = r.ReadChars(4);
        // The four header chars are read before the length check, so a file shorter than four
        // bytes throws here and Decode returns null.
        if (r.BaseStream.Length < 10 || h[0] != 'J' || h[1] != 'L' || h[2] != 'H' || h[3] != 'B')
        {
            // A header other than "JLHB" gets a second chance as "STHB"; anything else is
            // rejected.
            if (r.BaseStream.Length < 10 || h[0] != 'S' || h[1] != 'T' || h[2] != 'H' || h[3] != 'B') // Maybe a standalone logger?
            {
                throw new InvalidDataException("This is not a valid Log file.");
            }

            DeviceType = ContainerType.RadarDataLogger;
        }
        else
        {
            DeviceType = ContainerType.UsbRadarLogger;
        }

        FileVersion = r.ReadUInt16BigEndian();
        FileType = (UsbLoggerLogType)r.ReadUInt16BigEndian();
        // USB logger files store the card id as one big-endian ushort, while standalone logger
        // files store eight ASCII bytes, so the header length differs by six bytes between the two
        // kinds.
        CardId = DeviceType == ContainerType.UsbRadarLogger ? r.ReadUInt16BigEndian().ToString(CultureInfo.InvariantCulture) : Encoding.ASCII.GetString(r.ReadBytes(8));
        SpeedUnit = r.ReadUInt16BigEndian();
        StampPeriod = r.ReadUInt16BigEndian();
        Sensitivity = r.ReadUInt16BigEndian();

        // Read timestamps until end-of-file is reached
        try
        {
            RawData = new List<byte>();
            // Everything after the fixed header is kept as raw bytes; the loop ends only when
            // ReadByte throws at end of stream.
            while (true)
            {
                var b = r.ReadByte();
                RawData.Add(b);
            }
        }
        catch (EndOfStreamException)
        {
            //end of file reached.
            return;
        }
        finally
        {
            // Runs on every path of the data loop, so the file handle is released.
            r.Close();
        }
    }
}

using BelteDex.JamLogic.Client.WpfInterface;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.Tests.Grpc;

namespace BelteDex.Tests.Client;

[Collection("JamLogic stand-in")]
public class UsbRadarLoggerRowsTests(StandInFixture server)
{
    // A USB logger file ("JLHB") of the card id, big-endian, with no logs.
    private static UsbLoggerFileDecodeObject File(ushort cardId) => UsbLoggerFileDecodeObject.Decode(UsbLoggerFileDecodeTests.Write(
        new byte[] { (byte)'J', (byte)'L', (byte)'H', (byte)'B', 0, 1, 0, 0, (byte)(cardId >> 8), (byte)cardId, 0, 1, 0, 5, 0, 3 }));

    // A file's row holds the device of the file's type whose sub-address is its card id: the data
    // file's USB radar logger for card 2300; none for a card only a speed trailer has.
    [Fact]
    public async Task RowsHoldTheDeviceOfTheFilesCardAndType()
    {
        server.State.SaveContainer(new SpeedTrailerDevice { Id = 2330, Name = "Trailer", SubAddress = "2331" });
        using var client = await server.Connect();
        JlContext.Client = client;
        var viewModel = new UsbRadarLoggerViewModel();

        viewModel.AddRow(File(2300));
        viewModel.AddRow(File(2331));

        Assert.Equal(2300, ((ContainerBase)viewModel.Rows[0].Device).Id);
        Assert.Null(viewModel.Rows[1].Device);
    }
}

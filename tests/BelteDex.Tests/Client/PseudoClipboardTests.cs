/*
 * Exercises the static PseudoClipboard through SetData, ContainsData, GetData and Reset; as its
 * state is static, each assertion here depends on the calls made before it in the same test.
 */
using BelteDex.JamLogic.Client.WpfInterface.ClipboardOperations;
using Xunit;

namespace BelteDex.Tests.Client;

public class PseudoClipboardTests
{
    [Fact]
    public void HoldsOneEntryUnderItsExactNameUntilReset()
    {
        var copied = new object();
        PseudoClipboard.SetData("Devices", copied);
        PseudoClipboard.SetData("Folders", "later");

        // Only the last entry is kept, and names match case-sensitively.
        Assert.False(PseudoClipboard.ContainsData("Devices"));
        Assert.Null(PseudoClipboard.GetData("Devices"));
        Assert.False(PseudoClipboard.ContainsData("folders"));
        Assert.True(PseudoClipboard.ContainsData("Folders"));
        Assert.Equal("later", PseudoClipboard.GetData("Folders"));

        // Reset drops whatever the last SetData stored, so the check and the read that follow both
        // find nothing.
        PseudoClipboard.Reset();
        Assert.False(PseudoClipboard.ContainsData("Folders"));
        Assert.Null(PseudoClipboard.GetData("Folders"));
    }
}

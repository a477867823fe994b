using BelteDex.JamLogic.Client.WpfInterface.Commands;
using Xunit;

namespace BelteDex.Tests.Client;

public class UrlExtensionsTests
{
    [Fact]
    public void SetUrlParameterAddsOrReplacesOneParameterAndKeepsTheRest()
    {
        Assert.Equal("http://127.0.0.1/stream?id=7",
            "http://127.0.0.1/stream".SetUrlParameter("id", "7"));
        // An existing value is replaced, not duplicated, and the other parameters stay in order.
        Assert.Equal("http://127.0.0.1/stream?id=8&lang=fr",
            "http://127.0.0.1/stream?id=7&lang=fr".SetUrlParameter("id", "8"));
        // The new value is URL-encoded.
        Assert.Equal("http://127.0.0.1/stream?q=a+b%26c",
            "http://127.0.0.1/stream".SetUrlParameter("q", "a b&c"));
    }
}

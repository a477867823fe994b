/*
 * Host platform details: form factor, platform name, service URL, and a custom HttpMessageHandler
 * for gRPC-Web calls.
 */
using System.Net.Http;
namespace BelteDex.JamLogic.Model.Interfaces;
public interface IPlatformSpecific {
    string GetFormFactor();
    string GetPlatform();
    string ServiceUrl { get; }

    HttpMessageHandler GetCustomGrpcWebHandler();
}

// Plain stand-in for the company's bridge REST API (production and attribution records), which
// 007's BelteDexBridgeApiHelper calls and which cannot be reached here. It serves the helper's
// five routes under /api on 127.0.0.1 from in-memory state (BridgeState): the devices delivered
// on packing slips, the units known by VIN and the open orders are added to that state by its
// user; attribution logs and radio test logs posted to it are kept there. Every call needs a
// bearer token. The port comes from the "Port" setting (e.g. --Port 8086).
using System.Globalization;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BridgeApi
{
    public static class Program
    {
        public const int DefaultPort = 8086;

        public static void Main(string[] args)
        {
            Build(args, null).Run();
        }

        /// <summary>
        /// Starts the stand-in in-process on 127.0.0.1; port 0 takes a free port, read back from
        /// the returned application's Urls. Its state is the BridgeState service.
        /// </summary>
        public static WebApplication Start(int port)
        {
            var app = Build(Array.Empty<string>(), port);
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        private static WebApplication Build(string[] args, int? port)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var listenPort = port ?? builder.Configuration.GetValue("Port", DefaultPort);
            builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, listenPort));
            builder.Services.AddSingleton<BridgeState>();

            var app = builder.Build();
            app.Use(async (context, next) =>
            {
                var authorization = context.Request.Headers.Authorization.ToString();
                if (!authorization.StartsWith("Bearer ", StringComparison.Ordinal) || authorization.Length == "Bearer ".Length)
                {
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    await context.Response.WriteAsync("A bearer token is required.");
                    return;
                }
                await next();
            });

            var api = app.MapGroup("/api");
            api.MapGet("/AttributionBatch/GetDeliveredDeviceFromPackingSlip", (string from, BridgeState state) =>
                DateTime.TryParseExact(from, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var since)
                    ? Results.Json(state.DeliveredSince(since))
                    : Results.Text($"'{from}' is not a yyyy-MM-dd date.", statusCode: StatusCodes.Status400BadRequest));
            api.MapGet("/AttributionBatch/GetUnitInformationsFromVin", (string vin, BridgeState state) =>
                string.IsNullOrWhiteSpace(vin) ? Results.Text("A VIN is required.", statusCode: StatusCodes.Status400BadRequest)
                : state.UnitByVin(vin) is { } unit ? Results.Json(unit) : Results.Ok());
            api.MapPost("/AttributionBatch/SaveAttributionLogs", async (HttpRequest request, BridgeState state) =>
                await ReadJson(request) is JsonArray items ? Results.Ok(state.SaveAttributionLogs(items))
                : Results.Text("The body must be a JSON array of attribution items.", statusCode: StatusCodes.Status400BadRequest));
            api.MapPost("/ProductionTools/SaveStatsTestRadio", async (HttpRequest request, BridgeState state) =>
                await ReadJson(request) is JsonObject log ? Results.Ok(state.SaveRadioLog(log))
                : Results.Text("The body must be a JSON object.", statusCode: StatusCodes.Status400BadRequest));
            api.MapGet("/GetOpenOrders", (int organizationId, BridgeState state) => Results.Json(state.OpenOrdersOf(organizationId)));
            return app;
        }

        private static async Task<JsonNode> ReadJson(HttpRequest request)
        {
            try
            {
                return await JsonNode.ParseAsync(request.Body);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// What the stand-in knows. Items are kept as the JSON they were given.
    /// </summary>
    public class BridgeState
    {
        private readonly object _lock = new();
        private readonly List<(DateTime Date, JsonObject Device)> _deliveries = new();
        private readonly Dictionary<string, JsonObject> _units = new(StringComparer.OrdinalIgnoreCase);
        private readonly List<(int OrganizationId, JsonObject Order)> _openOrders = new();

        public List<JsonNode> AttributionLogs { get; } = new();
        public List<JsonObject> RadioLogs { get; } = new();

        public void AddDelivery(DateTime date, JsonObject device) { lock (_lock) _deliveries.Add((date, device)); }
        public void AddUnit(string vin, JsonObject unit) { lock (_lock) _units[vin] = unit; }
        public void AddOpenOrder(int organizationId, JsonObject order) { lock (_lock) _openOrders.Add((organizationId, order)); }

        public List<JsonObject> DeliveredSince(DateTime since)
        {
            lock (_lock) return _deliveries.Where(d => d.Date >= since).Select(d => d.Device).ToList();
        }

        public JsonObject UnitByVin(string vin)
        {
            lock (_lock) return _units.GetValueOrDefault(vin);
        }

        public List<JsonObject> OpenOrdersOf(int organizationId)
        {
            lock (_lock) return _openOrders.Where(o => o.OrganizationId == organizationId).Select(o => o.Order).ToList();
        }

        /// <summary>
        /// Keeps the items and answers how many logs are kept in all.
        /// </summary>
        public int SaveAttributionLogs(JsonArray items)
        {
            lock (_lock)
            {
                AttributionLogs.AddRange(items.Select(i => i?.DeepClone()));
                return AttributionLogs.Count;
            }
        }

        public int SaveRadioLog(JsonObject log)
        {
            lock (_lock)
            {
                RadioLogs.Add(log);
                return RadioLogs.Count;
            }
        }
    }
}

/*
 * Wraps calls to a bridge REST API. Each public method builds a new HttpClient from the injected
 * factory, calls one endpoint under the configured base URL, and throws a plain Exception carrying
 * the response body when the status is not successful. The two GET methods that read attribution
 * items deserialize JSON with the shared options. SaveStatsTestRadio also logs any failure before
 * rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.Utilities {
    public class BelteDexBridgeApiHelper {
        readonly IHttpClientFactory _httpClientFactory;
        /// <summary>
        /// Read from application settings on every access, so a changed setting applies to the next
        /// request.
        /// </summary>
        static string BaseUrl => Properties.Settings.Default.BridgeApiBaseUrl;
        const string ApiToken = "YOUR_API_TOKEN";
        /// <summary>
        /// Omits null properties when writing, uses camel-case names and matches property names
        /// case-insensitively when reading.
        /// </summary>
        JsonSerializerOptions _jsonOptions;

        public BelteDexBridgeApiHelper(IHttpClientFactory httpClientFactory) {
            _httpClientFactory = httpClientFactory;
            _jsonOptions = new JsonSerializerOptions {
                DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                PropertyNameCaseInsensitive = true
            };
        }

        /// <summary>
        /// withRetry only chooses which named client the factory builds; every call in this class
        /// passes false.
        /// </summary>
        HttpClient CreateClient(bool withRetry = false) {
            var client = _httpClientFactory.CreateClient(withRetry ? "AcceptInvalidCertWithRetry" : "AcceptInvalidCert");
            // Each client waits up to fifteen minutes before timing out.
            client.Timeout = TimeSpan.FromMinutes(15);
            // Every request carries ApiToken as a bearer token.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", ApiToken);
            return client;
        }

        public async Task<List<BatchDeviceAttributionItem>> GetDeliveredDeviceFromPackingSlip(DateTime from, CancellationToken token) {
            var http = CreateClient(false);
            // Only the date part of from is sent, so its time of day is dropped.
            var response = await http.GetAsync($"{BaseUrl}/AttributionBatch/GetDeliveredDeviceFromPackingSlip?from={from:yyyy-MM-dd}", token);
            // The body is read before the status check so that a failure can throw it as the
            // exception message.
            var json = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
                throw new Exception(json);
            return JsonSerializer.Deserialize<List<BatchDeviceAttributionItem>>(json, _jsonOptions);
        }

        public async Task<BatchDeviceAttributionItem> GetUnitInformationsFromVin(string vin, CancellationToken token) {
            var http = CreateClient(false);
            var response = await http.GetAsync($"{BaseUrl}/AttributionBatch/GetUnitInformationsFromVin?vin={vin}", token);
            var json = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
                throw new Exception(json);
            // An empty body returns null instead of being handed to the deserializer.
            if (string.IsNullOrEmpty(json))
                return null;
            return JsonSerializer.Deserialize<BatchDeviceAttributionItem>(json, _jsonOptions);
        }

        /// <summary>
        /// Unlike the GET methods, this takes no cancellation token.
        /// </summary>
        public async Task SaveAttributionLogs(List<BatchDeviceAttributionItem> items) {
            var http = CreateClient(false);
            var content = new StringContent(JsonSerializer.Serialize(items), Encoding.UTF8, "application/json");
            var response = await http.PostAsync($"{BaseUrl}/AttributionBatch/SaveAttributionLogs", content);
            if (!response.IsSuccessStatusCode)
                throw new Exception(await response.Content.ReadAsStringAsync());
        }

        public async Task SaveStatsTestRadio(string jsonLog) {
            try {
                var http = CreateClient(false);
                var content = new StringContent(jsonLog, Encoding.UTF8, "application/json");
                var response = await http.PostAsync($"{BaseUrl}/ProductionTools/SaveStatsTestRadio", content);
                if (!response.IsSuccessStatusCode)
                    throw new Exception(await response.Content.ReadAsStringAsync());
            }
            catch (Exception ex) {
                // Logs through the Log extension, then rethrows with the original stack trace so
                // callers still see the failure.
                ex.Log();
                throw;
            }
        }

        public async Task<string> GetOpenOrders(int organizationId) {
            var http = CreateClient(false);
            // This endpoint sits directly under BaseUrl with no controller segment.
            var response = await http.GetAsync($"{BaseUrl}/GetOpenOrders?organizationId={organizationId}");
            if (!response.IsSuccessStatusCode)
                throw new Exception(await response.Content.ReadAsStringAsync());
            // Returns the raw JSON text without deserializing it.
            return await response.Content.ReadAsStringAsync();
        }
    }
}

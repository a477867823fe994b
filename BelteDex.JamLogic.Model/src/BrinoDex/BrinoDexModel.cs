/*
 * Top-level JSON document for a project: project number, name, roadway and vendor, plus lists of
 * devices and routes. Each list stays null when its property is missing.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BelteDex.JamLogic.Model.BrinoDex;
public class BrinoDexModel
{
    [JsonProperty("brinodexProjectNumber")]
    public int BrinoDexProjectNumber { get; set; }
    
    [JsonProperty("brinodexProjectName")] 
    public string BrinoDexProjectName { get; set; }

    [JsonProperty("roadway")] 
    public string Roadway { get; set; }
    
    
    [JsonProperty("vendorName")] 
    public string VendorName { get; set; }
    
    [JsonProperty("devices")] 
    public List<BrinoDexDevice> Devices { get; set; }
    
    [JsonProperty("routes")] 
    public List<BrinoDexRoute> Routes { get; set; }
    
}

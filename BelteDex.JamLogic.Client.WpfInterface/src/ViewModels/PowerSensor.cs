/*
 * Holds one power sensor's type, status, current and voltage readings, all as text.
 */
using System;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class PowerSensor
    {
        public string Type { get; set; }
        public string Status { get; set; }
        public string Current { get; set; }
        public string Voltage { get; set; }
    }

}

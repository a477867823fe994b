/*
 * Offers a fixed set of six Bing and Google map providers, sorted by their display names.
 */
using System.Collections.Generic;
using System.Linq;
using GMap.NET.MapProviders;

namespace BelteDex.JamLogic.Client.WpfInterface.Map.GMap
{
	public static class GMapUtils
	{
		public static class CleanedMapProviders
		{
			public static List<GMapProvider> List
			{
				get{
					// Each read clears and refills the library's global GMapProviders.List, then
					// returns a new sorted copy, so other users of that list see only these six
					// providers.
					GMapProviders.List.Clear();
					GMapProviders.List.Add(GMapProviders.BingHybridMap);
					GMapProviders.List.Add(GMapProviders.BingMap);
					GMapProviders.List.Add(GMapProviders.BingSatelliteMap);
					GMapProviders.List.Add(GMapProviders.GoogleHybridMap);
					GMapProviders.List.Add(GMapProviders.GoogleMap);
					GMapProviders.List.Add(GMapProviders.GoogleTerrainMap);
					return GMapProviders.List.OrderBy(t => t.ToString()).ToList();
				}
			}
		}
	}
}

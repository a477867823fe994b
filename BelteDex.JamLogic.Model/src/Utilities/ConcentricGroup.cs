/*
 * Holds a cluster of Grape items around a center coordinate: the center can be seeded from one
 * item, measured against other items, and reset to the members' mean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteDex.JamLogic.Model.Utilities.Methods;

namespace BelteDex.JamLogic.Model.Utilities
{
	public class ConcentricGroup : IConcentricGroup<Grape>
	{
		public int Id { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public List<Grape> Items { get; set; }

		public void AssignPosition(Grape item)
		{
			Latitude = item.Latitude;
			Longitude = item.Longitude;
		}
		public double GetDistance(Grape item)
		{
			return Math.Abs(Mathematics.DistanceTo(Latitude, Longitude, item.Latitude, item.Longitude));
		}
		public void ReComputePosition()
		{
			// Simple mean of latitudes and longitudes; Items must be non-empty, since Average
			// throws on an empty sequence.
			Latitude = Items.Average(dev => dev.Latitude);
			Longitude = Items.Average(dev => dev.Longitude);
		}
	}
}

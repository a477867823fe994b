using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.PythonWorkflows;

namespace BelteDex.JamLogic.Model.Utilities.Methods
{
	/// <summary>
	/// Groups devices into workzones: devices close to each other form a Grape, grapes close to
	/// each other form a workzone (ConcentricGroup). Distances are in kilometres, as
	/// Mathematics.DistanceTo gives them. The provider gives the devices and saves what the
	/// algorithm fills in.
	/// </summary>
	public class AqwAlgorithm
	{
		private readonly IAqwServiceProvider _provider;

		public AqwAlgorithm(IAqwServiceProvider provider)
		{
			_provider = provider;
		}

		public IAqwServiceProvider GetProvider() => _provider;

		public string[] GetDevicesInFolder(int folderId)
		{
			return _provider.GetDevicesInAqwFolder(folderId).Select(id => id.ToString()).ToArray();
		}

		/// <summary>
		/// One list per workzone, each holding its grapes in order from the start grape (the one
		/// holding firstVmsId, else the one farthest from the workzone centre): Distance is km
		/// from the start grape and Orientation the compass bearing from it. The workzone holding firstVmsId comes
		/// first. Devices without a position are left out. applyLandmarks gives a device without a
		/// landmark the landmark of its grape; forceMilePost sets every device's milepost to the
		/// start grape's milepost plus its distance. The save flags send those changes to the
		/// provider, except in a simulation.
		/// </summary>
		public async Task<List<List<GrapeData>>> GetWorkzones(string[] deviceIds, double groupDistance, double grapeDistance, bool applyLandmarks, bool forceMilePost, int? firstVmsId, bool saveLandmarks, bool saveMilePosts)
		{
			var containers = await _provider.GetDevicesByIds(deviceIds.Select(int.Parse).ToArray());
			var devices = containers.OfType<Device>().Where(d => d.Position != null).ToList();
			var grapes = Cluster<Grape, Device>(devices, grapeDistance);
			var workzones = Cluster<ConcentricGroup, Grape>(grapes, groupDistance);
			var save = !_provider.IsSimulated;

			var result = new List<List<GrapeData>>();
			foreach (var workzone in workzones.OrderBy(w => HoldsDevice(w, firstVmsId) ? 0 : 1))
			{
				var start = workzone.Items.FirstOrDefault(g => g.Items.Any(d => d.Id == firstVmsId))
							?? workzone.Items.OrderByDescending(workzone.GetDistance).First();
				var startMilePost = start.Items.Select(d => d.MilePost).FirstOrDefault(m => m != null) ?? 0;
				var data = new List<GrapeData>();
				foreach (var grape in workzone.Items.OrderBy(g => Distance(start, g)))
				{
					var distance = Distance(start, grape);
					var landmark = grape.Items.Select(d => d.Landmark).FirstOrDefault(l => !string.IsNullOrEmpty(l));
					foreach (var device in grape.Items)
					{
						if (applyLandmarks && landmark != null && string.IsNullOrEmpty(device.Landmark))
						{
							device.Landmark = landmark;
							if (save && saveLandmarks)
								await _provider.SaveLandmark(device);
						}

						if (forceMilePost)
						{
							device.MilePost = startMilePost + distance;
							if (save && saveMilePosts)
								await _provider.SaveMilePost(device);
						}
					}

					data.Add(new GrapeData
					{
						Devices = grape.Items.Select(d => d.Id.ToString()).ToList(),
						Distance = distance,
						Orientation = grape == start ? 0 : BelteDex.Geomatics.Utils.BearingTo(start.Latitude, start.Longitude, grape.Latitude, grape.Longitude)
					});
				}

				result.Add(data);
			}

			return result;
		}

		private static bool HoldsDevice(ConcentricGroup workzone, int? deviceId) => workzone.Items.Any(g => g.Items.Any(d => d.Id == deviceId));

		private static double Distance(Grape from, Grape to) => Math.Abs(Mathematics.DistanceTo(from.Latitude, from.Longitude, to.Latitude, to.Longitude));

		/// <summary>
		/// Each item joins the nearest group whose centre is within maxDistance, and that centre is
		/// recomputed; an item with no such group starts a new one at its own position.
		/// </summary>
		private static List<TGroup> Cluster<TGroup, TItem>(IEnumerable<TItem> items, double maxDistance) where TGroup : class, IConcentricGroup<TItem>, new()
		{
			var groups = new List<TGroup>();
			foreach (var item in items)
			{
				var group = groups.Where(g => g.GetDistance(item) <= maxDistance).OrderBy(g => g.GetDistance(item)).FirstOrDefault();
				if (group == null)
				{
					group = new TGroup { Id = groups.Count + 1, Items = new List<TItem>() };
					group.AssignPosition(item);
					groups.Add(group);
				}

				group.Items.Add(item);
				group.ReComputePosition();
			}

			return groups;
		}
	}
}

using System;
namespace BelteDex.JamLogic.Model.Constants
{
	/// <summary>
	/// Each bit excludes one output; the last four members are masks.
	/// </summary>
	[Flags]
	public enum OutputExclusion
	{
		None = 0,
		WZDxFeed = 0x1,
		WZDxDeviceFeed = 0x2,
		Waze = 0x4,
		ReportEditor = 0x8,
		HeatMap = 0x10,
		BelteDexFeeds = 0x20,
		BelteDexAPI = 0x40,
		DOTFeeds = 0x80,
		SwzWizard = 0x100,
		/// <summary>
		/// 3 is WZDxFeed | WZDxDeviceFeed.
		/// </summary>
		WZDx = 3,
		/// <summary>
		/// 224 is BelteDexFeeds | BelteDexAPI | DOTFeeds (0x20 | 0x40 | 0x80).
		/// </summary>
		AllFeeds = 224,
		/// <summary>
		/// 24 is ReportEditor | HeatMap.
		/// </summary>
		AllReports = 24,
		/// <summary>
		/// 255 covers bits 0-7 only, so All does not include SwzWizard (0x100).
		/// </summary>
		All = byte.MaxValue
	}
}

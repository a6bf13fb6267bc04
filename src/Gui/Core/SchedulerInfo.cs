namespace Rendavan.Gui.Core
{
	/// <summary>
	/// The scheduler options chosen on the Schedule Updates screen.
	/// </summary>
	public class SchedulerInfo
	{
		/// <summary>
		/// The package types, numbered in the order of the screen's package list.
		/// </summary>
		public enum UpdateTypeEnum
		{
			CRITICAL,
			RECOMMENDED,
			ALL
		}

		public bool Enabled;
		public int TypeOfUpdates;
		public int Frequency;
		public int RunOn;
		/// <summary>The time of day, "H:mm".</summary>
		public string RunAt;
		public int NotifyOptions;
		public bool IncludReboot;
	}
}

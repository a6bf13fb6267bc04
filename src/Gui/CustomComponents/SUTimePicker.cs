using System.Windows.Forms;

namespace Rendavan.Gui.CustomComponents
{
	/// <summary>
	/// A time of day, in hours and minutes: Value and ValueChanged.
	/// </summary>
	public class SUTimePicker : DateTimePicker
	{
		public SUTimePicker()
		{
			Format = DateTimePickerFormat.Custom;
			CustomFormat = "HH:mm";
			ShowUpDown = true;
		}
	}
}

using System.Windows.Forms;

namespace Rendavan.Gui.CustomComponents
{
	/// <summary>
	/// The CheckBox of the screens.
	/// </summary>
	public class SUCheckBox : CheckBox
	{
	}
}

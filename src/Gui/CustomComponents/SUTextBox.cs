using System.Windows.Forms;

namespace Rendavan.Gui.CustomComponents
{
	/// <summary>
	/// The TextBox of the screens.
	/// </summary>
	public class SUTextBox : TextBox
	{
	}
}

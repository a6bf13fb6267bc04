using System.Windows.Forms;

namespace Rendavan.Gui.CustomComponents
{
	/// <summary>
	/// The Button of the screens.
	/// </summary>
	public class SUButton : Button
	{
	}
}

using System.Windows.Forms;

namespace Rendavan.Gui.CustomComponents
{
	/// <summary>
	/// The Label of the screens.
	/// </summary>
	public class SULabel : Label
	{
	}
}

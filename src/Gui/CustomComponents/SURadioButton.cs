using System.Windows.Forms;

namespace Rendavan.Gui.CustomComponents
{
	/// <summary>
	/// The RadioButton of the screens.
	/// </summary>
	public class SURadioButton : RadioButton
	{
	}
}

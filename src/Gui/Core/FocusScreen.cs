using System;

namespace Rendavan.Gui.Core
{
	/// <summary>
	/// A screen that the main window shows: it takes the focus when selected and gets its actions' handlers.
	/// </summary>
	public interface FocusScreen
	{
		void SetFocusScreen();

		void SetActions(EventHandler[] eh);
	}
}

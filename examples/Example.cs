// The main window's part for the screens, in short: it opens the screen named on the command line in a
// window and hands Schedule Updates its SchedulerInfo and its save and cancel handlers.
using System;
using System.Drawing;
using System.Windows.Forms;
using Rendavan.Gui.Core;
using Rendavan.Gui.CustomComponents;
using Rendavan.Gui.FlowScreens;

class Example
{
	[STAThread]
	static int Main(string[] args)
	{
		string screen = args.Length > 0 ? args[0] : "";
		if (screen == "about")
		{
			Application.Run(new About());
			return 0;
		}

		Form window = new Form();
		window.Text = screen;
		window.ClientSize = new Size(505, 404);
		Control content;
		switch (screen)
		{
			case "empty":
				content = new EmptyPanel();
				break;
			case "schedule":
				ScheduleUpdates schedule = new ScheduleUpdates(new SchedulerInfo());
				schedule.SetActions(new EventHandler[] {
					delegate { Print(schedule.SchedulerInfo); },
					delegate { window.Close(); } });
				content = schedule;
				break;
			case "useritem":
				content = new UserInfoItem();
				break;
			case "usertextbox":
				content = new UserInfoTextBox();
				break;
			default:
				Console.Error.WriteLine("usage: Example about|empty|schedule|useritem|usertextbox");
				return 2;
		}
		content.Dock = DockStyle.Fill;
		window.Controls.Add(content);
		Application.Run(window);
		return 0;
	}

	static void Print(SchedulerInfo info)
	{
		Console.WriteLine("Enabled=" + info.Enabled + " TypeOfUpdates=" + info.TypeOfUpdates + " Frequency=" + info.Frequency
			+ " RunOn=" + info.RunOn + " RunAt=" + info.RunAt + " NotifyOptions=" + info.NotifyOptions + " IncludReboot=" + info.IncludReboot);
	}
}

/*
 * Tests that drive the product's screens directly, without showing a main window. xUnit builds a
 * new ScreensTests for each test, so the field initializer installs a fresh product, clearing the
 * registry and the loaded EnvironmentManager, before every test; Dispose removes that folder
 * afterwards. Controls are reached through their private field names with Machine.Field, and user
 * actions are simulated by invoking Control's protected On... methods through reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Rendavan.Gui.Core;
using Rendavan.Gui.CustomComponents;
using Rendavan.Gui.FlowScreens;
using Xunit;

public class ScreensTests : IDisposable
{
	/// <summary>
	/// Runs once per test, because xUnit constructs a new instance of the class for each one.
	/// </summary>
	readonly string dir = Machine.Install();

	public void Dispose()
	{
		// Deletes the installed product recursively, so no test sees files left over from another.
		Directory.Delete(dir, true);
	}

	/// <summary>
	/// Raises an event of the control as a user's click or key does, through its On... method.
	/// </summary>
	static void Raise(Control control, string method, EventArgs args)
	{
		// The lookup is on typeof(Control), where the protected On... methods are declared; Invoke
		// dispatches virtually, so a screen's override runs. A misspelt name makes GetMethod
		// return null, and the test then fails with a NullReferenceException.
		typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
	}

	static void Click(Control control)
	{
		Raise(control, "OnClick", EventArgs.Empty);
	}

	[Fact]
	public void AboutShowsTheProductAndClosesOnEscapeOrAClickOnThePicture()
	{
		About about = new About();
		Assert.Equal("System Update", about.Text);
		Assert.Equal(new string[] { "Version 4.0.0", "Build date 2026-08-01", "Copyright Evritra. All rights reserved.", "Portions copyright IBM Corporation." },
			Machine.Field<SUTransparentRichTextBox>(about, "abouttext").Lines);
		about.Show();
		Raise(about, "OnKeyDown", new KeyEventArgs(Keys.Escape));
		Assert.True(about.IsDisposed);

		about = new About();
		about.Show();
		Click(Machine.Field<PictureBox>(about, "image"));
		Assert.True(about.IsDisposed);
	}

	[Fact]
	public void EmptyPanelShowsItsMessageBoldAndWrapped()
	{
		EmptyPanel panel = new EmptyPanel();
		SULabel message = Machine.Field<SULabel>(panel, "message");
		panel.Message = "There are no updates to show for this computer at this time, please check again later.";

		Assert.Equal("There are no updates to show for this computer at this time, please check again later.", message.Text);
		Assert.True(message.Font.Bold);
		// The message is kept 31 pixels narrower than the panel. At a width of 150 it is 119 (150
		// - 31), so the sentence wraps and the label grows taller.
		Assert.Equal(panel.Width - 31, message.Width);
		int oneLine = message.Height;
		panel.Width = 150;
		Assert.Equal(119, message.Width);
		Assert.True(message.Height > oneLine);
	}

	/// <summary>
	/// Loading the settings again before building the screen lets it read whatever the test has
	/// just put in the registry, such as the Lock value.
	/// </summary>
	static ScheduleUpdates Schedule(SchedulerInfo info)
	{
		Machine.Load();
		return new ScheduleUpdates(info);
	}

	static T Get<T>(ScheduleUpdates screen, string name)
	{
		return Machine.Field<T>(screen, name);
	}

	[Fact]
	public void EnablingTheSchedulerAsksForRunOnAndRunAtBeforeSave()
	{
		ScheduleUpdates screen = Schedule(new SchedulerInfo());
		SUButton save = Get<SUButton>(screen, "save");
		SUComboBox runon = Get<SUComboBox>(screen, "runon");
		Assert.False(Get<SUComboBox>(screen, "packagetype").Enabled);

		Get<SUCheckBox>(screen, "enablescheduler").Checked = true;
		Assert.True(Get<SUComboBox>(screen, "packagetype").Enabled);
		Assert.True(Get<SUButton>(screen, "reset").Enabled);
		Assert.False(save.Enabled);
		// Save stays disabled after the scheduler is enabled, until a day is chosen in the
		// seven-item list.
		runon.SelectedIndex = 4;
		Assert.True(save.Enabled);
		Assert.Equal(7, runon.Items.Count);
		Assert.Equal("Wednesday", runon.SelectedItem);

		// Turning the scheduler back off still counts as a change, so save stays enabled while
		// SchedulerInfo reports it disabled.
		Get<SUCheckBox>(screen, "enablescheduler").Checked = false;
		Assert.True(save.Enabled);
		Assert.False(screen.SchedulerInfo.Enabled);
	}

	[Fact]
	public void TheRunOnListIsWeeklyOrMonthly()
	{
		ScheduleUpdates screen = Schedule(new SchedulerInfo());
		SUComboBox runon = Get<SUComboBox>(screen, "runon");
		Get<SUCheckBox>(screen, "enablescheduler").Checked = true;

		// Frequency index 1 gives a placeholder followed by the dates 1 to 28 (29 items), so item
		// 28 is "28". Index 0 gives a placeholder followed by seven days (8 items).
		Get<SUComboBox>(screen, "frequency").SelectedIndex = 1;
		Assert.Equal(29, runon.Items.Count);
		Assert.Equal("(select a date)", runon.SelectedItem);
		Assert.Equal("28", runon.Items[28]);
		Get<SUComboBox>(screen, "frequency").SelectedIndex = 0;
		Assert.Equal(8, runon.Items.Count);
		Assert.Equal("(select a day)", runon.SelectedItem);
	}

	[Fact]
	public void TheSchedulerInfoHoldsTheChoicesAndSaveAndCancelReachTheirHandlers()
	{
		ScheduleUpdates screen = Schedule(new SchedulerInfo());
		SchedulerInfo saved = null;
		bool cancelled = false;
		screen.SetActions(new EventHandler[] { delegate { saved = screen.SchedulerInfo; }, delegate { cancelled = true; } });

		Get<SUCheckBox>(screen, "enablescheduler").Checked = true;
		Get<SUComboBox>(screen, "packagetype").SelectedIndex = 2;
		Get<SUComboBox>(screen, "frequency").SelectedIndex = 1;
		// Index 15 is saved as RunOn 14, because the placeholder sits at index 0.
		Get<SUComboBox>(screen, "runon").SelectedIndex = 15;
		// 7:05 in the morning is expected back as "7:05", without a leading zero on the hour.
		Get<SUTimePicker>(screen, "runat").Value = DateTime.Today.AddHours(7).AddMinutes(5);
		Click(Get<SURadioButton>(screen, "radio1"));
		Click(Get<SUButton>(screen, "save"));
		Click(Get<SUButton>(screen, "cancel"));

		Assert.True(saved.Enabled);
		// Package type index 2 is expected to map to UpdateTypeEnum.ALL. With radio1 clicked,
		// NotifyOptions is expected to be 0 and IncludReboot true.
		Assert.Equal((int)SchedulerInfo.UpdateTypeEnum.ALL, saved.TypeOfUpdates);
		Assert.Equal(1, saved.Frequency);
		Assert.Equal(14, saved.RunOn);
		Assert.Equal("7:05", saved.RunAt);
		Assert.Equal(0, saved.NotifyOptions);
		Assert.True(saved.IncludReboot);
		Assert.True(cancelled);
	}

	[Fact]
	public void AnEnabledSchedulerInfoIsLoadedAndResetLoadsItAgain()
	{
		SchedulerInfo info = new SchedulerInfo();
		info.Enabled = true;
		info.TypeOfUpdates = (int)SchedulerInfo.UpdateTypeEnum.RECOMMENDED;
		info.Frequency = 1;
		info.RunOn = 9;
		info.RunAt = "14:30";
		info.NotifyOptions = 2;
		ScheduleUpdates screen = Schedule(info);
		// A freshly loaded info counts as unchanged, so save is off and ChangesMade is false.
		Assert.False(Get<SUButton>(screen, "save").Enabled);
		Assert.False(screen.ChangesMade);

		Get<SUComboBox>(screen, "frequency").SelectedIndex = 0;
		Get<SUTimePicker>(screen, "runat").Value = DateTime.Today.AddHours(1);
		Click(Get<SURadioButton>(screen, "radio2"));
		Assert.True(screen.ChangesMade);
		// Reset loads the original info again. RunOn 9 is shown as item "10" in the monthly list,
		// which is offset by its placeholder, and ChangesMade returns to false.
		Click(Get<SUButton>(screen, "reset"));

		SchedulerInfo shown = screen.SchedulerInfo;
		Assert.Equal(new object[] { true, 1, 1, 9, "14:30", 2, false },
			new object[] { shown.Enabled, shown.TypeOfUpdates, shown.Frequency, shown.RunOn, shown.RunAt, shown.NotifyOptions, shown.IncludReboot });
		Assert.Equal("10", Get<SUComboBox>(screen, "runon").SelectedItem);
		Assert.False(screen.ChangesMade);
	}

	[Fact]
	public void EveryInputIsLockedWhenTheSchedulerLockIsLock()
	{
		// The value has spaces around it, yet the test still expects every input to be disabled.
		Machine.Set("Scheduler", "Lock", " lock ");
		ScheduleUpdates screen = Schedule(new SchedulerInfo());

		foreach (string name in new string[] { "enablescheduler", "packagetype", "frequency", "runon", "runat", "radio1", "radio2", "radio3", "notificationgroup" })
			Assert.False(Get<Control>(screen, name).Enabled, name);
	}

	[Fact]
	public void UserInfoItemSplitsThreeFifthsOnResize()
	{
		UserInfoItem item = new UserInfoItem();
		item.Width = 500;
		// At a width of 500, the description starts at three fifths (300). The item text is 15
		// pixels short of that (285), and the status takes the remaining 200.
		Assert.Equal(285, Machine.Field<SULabel>(item, "itemtext").Width);
		Assert.Equal(300, Machine.Field<SULabel>(item, "descriptiontext").Left);
		Assert.Equal(200, item.StatusWidth);
		item.Bold = true;
		item.BoldStatus = false;
		Assert.True(item.Font.Bold);
		Assert.False(Machine.Field<SULabel>(item, "descriptiontext").Font.Bold);
	}

	[Fact]
	public void UserInfoTextBoxSplitsThreeFifthsOnResize()
	{
		UserInfoTextBox item = new UserInfoTextBox();
		item.Width = 500;
		// The same 300/200 split applies here, with the text box in the status part.
		Assert.Equal(285, Machine.Field<SULabel>(item, "descriptionText").Width);
		Assert.Equal(300, item.SUTextBox.Left);
		Assert.Equal(200, item.SUTextBox.Width);
		item.MTMText = "1234-ABC";
		Assert.Equal("1234-ABC", item.SUTextBox.Text);
		// BoldStatus bolds only the text box and leaves the item's own font regular.
		item.BoldStatus = true;
		Assert.True(item.SUTextBox.Font.Bold);
		Assert.False(item.Font.Bold);
	}
}

using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Rendavan.Gui.Core;
using Rendavan.Gui.CustomComponents;
using Rendavan.Gui.Util;
using Rendavan.Util.Log;
using Rendavan.Environment;

namespace Rendavan.Gui.FlowScreens
{
	/// <summary>
	/// This class handles all the GUI stuff related to the startup scheduler settings.
	/// </summary>
	public class ScheduleUpdates : Panel, FocusScreen
	{
        private RendavanLogger logger = RendavanLogger.Instance;

        /// <summary>
        /// The administrator lock value, compared case-insensitively in AdjustComponent.
        /// </summary>
        private const String LOCK = "LOCK";

        #region GUI components - fields

        private GroupBox notificationgroup;

        private SUComboBox runon;
        private SULabel runatlabel;
        private SURadioButton radio1;
        private SUCheckBox includeReboot;
        private SURadioButton radio2; 
        private SURadioButton radio3;
        private SUButton cancel;
        private SULabel heading;
		private SUCheckBox enablescheduler;
        private SULabel runonlabel;
        private SUButton save;
        private SUButton reset;
        private SUComboBox frequency;
        private SULabel frequencylabel;
        private SUTimePicker runat;
        private SULabel packagetypelabel;
        private SUComboBox packagetype;    

        #endregion
            
        #region GUI components - constructors

        /// <summary>
        /// The info object supplies the initial state and is reused by Reset; it must not be null.
        /// </summary>
        public ScheduleUpdates(SchedulerInfo info)
		{
            schedulerinfo = info;
            // Set GUI components and initialize them
            InitializeComponent();
            AdjustComponent();				
		}

        /// <summary>
        /// Creates all GUI components and initializes them. Called only once when the instance
        /// of this object gets created.
        /// </summary>
        private void InitializeComponent()
        {
            packagetype = new SUComboBox();
            packagetypelabel = new SULabel();
            runat = new SUTimePicker();
            frequencylabel = new SULabel();
            frequency = new SUComboBox();            
            save = new SUButton();
            reset = new SUButton();
            runonlabel = new SULabel();
            enablescheduler = new SUCheckBox();
            includeReboot = new SUCheckBox();
            heading = new SULabel();
            cancel = new SUButton();
            notificationgroup = new GroupBox();
            radio3 = new SURadioButton();
            radio2 = new SURadioButton();
            radio1 = new SURadioButton();
            runatlabel = new SULabel();
            runon = new SUComboBox();
            notificationgroup.SuspendLayout();
            SuspendLayout();            
            // 
			// packagetype 
			// 

            packagetype.Enabled = false;
            packagetype.Items.AddRange(new object[] {
                                                         "Critical Updates Only",
                                                         "Critical and Recommended Updates"
                                                         });
            packagetype.Location = new System.Drawing.Point(156, 70);
            packagetype.Name = "packagetype";
            packagetype.SelectedIndex = 0;
            packagetype.Size = new System.Drawing.Size(199, 21);
            packagetype.TabIndex = 3;
            // 
            // packagetypelabel
            // 
            packagetypelabel.AutoSize = true;
            packagetypelabel.Enabled = false;
            packagetypelabel.Location = new System.Drawing.Point(35, 72);
            packagetypelabel.Name = "packagetypelabel";
            packagetypelabel.Size = new System.Drawing.Size(109, 16);
            packagetypelabel.TabIndex = 2;
            packagetypelabel.Text = "Select package type:";
            // 
            // runat
            // 
            runat.Enabled = false;
            runat.Location = new System.Drawing.Point(155, 189);
            runat.Name = "runat";
            runat.Size = new System.Drawing.Size(91, 21);
            runat.TabIndex = 11;            

			// 
			// frequencylabel
			// 
			frequencylabel.AutoSize = true;
			frequencylabel.Enabled = false;
			frequencylabel.Location = new System.Drawing.Point(35, 102);
			frequencylabel.Name = "frequencylabel";
			frequencylabel.Size = new System.Drawing.Size(92, 16);
			frequencylabel.TabIndex = 4;
			frequencylabel.Text = "Select frequency:";
			// 
			// frequency
			// 
			frequency.Enabled = false;
            frequency.Items.AddRange(new object[] {
                                                         "Weekly",
                                                         "Monthly"
                                                         });
			frequency.Location = new System.Drawing.Point(156, 100);
			frequency.Name = "frequency";
			frequency.SelectedIndex = 0;
			frequency.Size = new System.Drawing.Size(72, 21);
			frequency.TabIndex = 5;
            
			// 
			// save
			// 
            save.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            save.Enabled = false;
			save.Location = new System.Drawing.Point(300, 360);
			save.Size = new System.Drawing.Size(90, 23);
			save.Name = "save";
			save.TabIndex = 14;
			save.Text = "Save";

			// 
			// reset
			// 
            reset.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            reset.Enabled = false;
			reset.Location = new System.Drawing.Point(200, 360);
			reset.Size = new System.Drawing.Size(90, 23);
			reset.Name = "reset";
			reset.TabIndex = 13;
			reset.Text = "Reset";

			// 
			// runonlabel
			// 
			runonlabel.AutoSize = true;
			runonlabel.Enabled = false;
			runonlabel.Location = new System.Drawing.Point(35, 162);
			runonlabel.Name = "runonlabel";
			runonlabel.Size = new System.Drawing.Size(44, 16);
			runonlabel.TabIndex = 9;
			runonlabel.Text = "Run on:";
			// 
			// enablescheduler
			// 
			enablescheduler.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			enablescheduler.Location = new System.Drawing.Point(21, 41);
			enablescheduler.Name = "enablescheduler";
			enablescheduler.Size = new System.Drawing.Size(463, 24);
			enablescheduler.TabIndex = 1;
			enablescheduler.Text = "Enable automatic updates";
			// 
			// heading
			// 
			heading.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			heading.Location = new System.Drawing.Point(20, 15);
			heading.Name = "heading";
			heading.Size = new System.Drawing.Size(463, 23);
			heading.TabIndex = 0;
			heading.Text = "Use the following options to configure the System Update Scheduler";
			// 
			// cancel
			// 
			cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cancel.Location = new System.Drawing.Point(400, 360);
			cancel.Size = new System.Drawing.Size(90, 23);
			cancel.Name = "cancel";
			cancel.TabIndex = 15;
			cancel.Text = "Cancel";
            // 
            // notificationgroup
            // 
            notificationgroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            notificationgroup.Controls.Add(radio3);
            notificationgroup.Controls.Add(radio2);
            notificationgroup.Controls.Add(radio1);
            notificationgroup.Controls.Add(includeReboot);
            notificationgroup.Enabled = false;
            notificationgroup.Location = new System.Drawing.Point(35, 221);
            notificationgroup.Name = "notificationgroup";
            notificationgroup.Size = new System.Drawing.Size(444, 110);
            notificationgroup.TabIndex = 12;
            notificationgroup.TabStop = false;
            notificationgroup.Text = "Notification Preferences";
            // 
            // radio3
            // 
            radio3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            radio3.Enabled = false;
            radio3.Location = new System.Drawing.Point(15, 75);
            radio3.Name = "radio3";
            radio3.Size = new System.Drawing.Size(422, 30);
            radio3.TabIndex = 2;
            radio3.Text = "Automatically download updates, but do not install them (notify me when they are ready to install)";
            // 
            // radio2
            // 
            radio2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            radio2.Checked = true;
            radio2.Enabled = false;
            radio2.Location = new System.Drawing.Point(15, 45);
            radio2.Name = "radio2";
            radio2.Size = new System.Drawing.Size(422, 24);
            radio2.TabIndex = 1;
            radio2.TabStop = true;
            radio2.Text = "Notify me when updates are available, but do not download or install them";
            // 
            // radio1
            // 
            radio1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            radio1.Enabled = false;
            radio1.Location = new System.Drawing.Point(15, 15);
            radio1.Name = "radio1";
            radio1.Size = new System.Drawing.Size(422, 24);
            radio1.TabIndex = 0;
            radio1.Text = "Automatically download and install updates";
            // 
            // includeReboot
            // 
            includeReboot.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            includeReboot.Enabled = false;
            includeReboot.Location = new System.Drawing.Point(35, 45);
            includeReboot.Name = "includeReboot";
            includeReboot.Size = new System.Drawing.Size(400, 24);
            includeReboot.TabIndex = 1;
            includeReboot.Text = "Include reboot updates";

            // 
			// runatlabel
			// 
			runatlabel.AutoSize = true;
			runatlabel.Enabled = false;
			runatlabel.Location = new System.Drawing.Point(35, 191);
			runatlabel.Name = "runatlabel";
			runatlabel.Size = new System.Drawing.Size(41, 16);
			runatlabel.TabIndex = 11;
			runatlabel.Text = "Run at:";
			// 
			// runon
			// 
			runon.Enabled = false;
			runon.Items.AddRange(new object[] {
                                                  "Sunday",
                                                  "Monday",
                                                  "Tuesday",
                                                  "Wednesday",
                                                  "Thursday",
                                                  "Friday",
                                                  "Saturday"});
			runon.Location = new System.Drawing.Point(156, 160);
			runon.Name = "runon";
			runon.SelectedIndex = 1;
			runon.Size = new System.Drawing.Size(91, 21);
			runon.TabIndex = 10;
			// 
			// Rendavan.Gui.FlowScreens.ScheduleUpdates
			// 
			BackColor = System.Drawing.SystemColors.Window;
			Controls.Add(runat);
			Controls.Add(runatlabel);
			Controls.Add(cancel);
			Controls.Add(save);
			Controls.Add(reset);
			Controls.Add(notificationgroup);
			Controls.Add(runon);
			Controls.Add(runonlabel);
			Controls.Add(frequency);
			Controls.Add(frequencylabel);
			Controls.Add(packagetype);
			Controls.Add(packagetypelabel);
			Controls.Add(enablescheduler);
			Controls.Add(heading);
			Name = "Schedule Updates";
			Size = new System.Drawing.Size(505, 404);

            AutoScroll = true;

            AutoScrollMargin = new Size(0, 100);

            notificationgroup.ResumeLayout(false);
			ResumeLayout(false);
		}

        #endregion

        #region Helper properties

        /// <summary>
        /// Gets or sets the package type choice as enum SchedulerInfo.UpdateTypeEnum. When the combo box
        /// holds only two items, the get property returns either SchedulerInfo.UpdateTypeEnum.ALL or
        /// SchedulerInfo.UpdateTypeEnum.CRITICAL.
        /// </summary>
        private SchedulerInfo.UpdateTypeEnum SelectedPackageType
        {
            get
            {
                // After SetNLSTexts the list holds three items, so the two-item branch only covers
                // the list built in InitializeComponent. With three items the index is cast
                // straight to the enum, so item order must match the enum's numeric order.
                if(packagetype.Items.Count == 2)
                    if(packagetype.SelectedIndex == 1)
                        return SchedulerInfo.UpdateTypeEnum.ALL;
                    else
                        return SchedulerInfo.UpdateTypeEnum.CRITICAL;
                else
                    return (SchedulerInfo.UpdateTypeEnum) packagetype.SelectedIndex;
            }
            set
            {
                switch(value)
                {
                    case SchedulerInfo.UpdateTypeEnum.CRITICAL:
                        packagetype.SelectedIndex = 0;
                        break;
                    case SchedulerInfo.UpdateTypeEnum.ALL:
                        // ALL always maps to the last item, which is index 1 or 2 depending on the
                        // list size. A value matching no case leaves the selection unchanged.
                        if(packagetype.Items.Count == 2)
                            packagetype.SelectedIndex = 1;
                        else if(packagetype.Items.Count == 3)
                            packagetype.SelectedIndex = 2;
                        break;
                    case SchedulerInfo.UpdateTypeEnum.RECOMMENDED:
                        packagetype.SelectedIndex = 1;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns true if any changes have been made to any item in this screen.
        /// </summary>  
        public bool ChangesMade
        {
            get
            {
                // Reset is enabled by every change handler and disabled only by UseInfo, so its
                // state doubles as the dirty flag.
                return  reset.Enabled;
            }
        }

	    /// <summary>
	    /// Gets a <see cref="SchedulerInfo">SchedulerInfo</see> objects containing the state of System Updates
        /// Scheduler as specified in this screen's components.
        /// This information can later be used to create scheduled tasks.
	    /// </summary>
	    public SchedulerInfo SchedulerInfo
		{
			get
			{
				SchedulerInfo info = new SchedulerInfo();
				info.Enabled = enablescheduler.Checked;				
				info.TypeOfUpdates = (int) SelectedPackageType;
				info.Frequency = frequency.SelectedIndex;
				// When the placeholder is still present, index 0 means nothing was chosen. Once it
				// has been removed, every index is shifted down by one.
				info.RunOn = runon.SelectedIndex;
                                                
                // Only the minute is zero-padded: 7:05 gives "7:05" and 14:30 gives "14:30".
                // UseInfo parses back exactly this form.
                if(runat.Value.Minute.ToString().Length == 1)
                    info.RunAt = runat.Value.Hour.ToString() + ":0" + runat.Value.Minute.ToString();
                else
                    info.RunAt = runat.Value.Hour.ToString() + ":" + runat.Value.Minute.ToString();

                // Radios 1 to 3 become NotifyOptions 0 to 2, the values UseInfo's switch maps back
                // to radio buttons.
                info.NotifyOptions = (selectedradio - 1);
                info.IncludReboot = includeReboot.Checked;
                
                return info;
			}           			
		} 

        #endregion

        #region GUI logic

        /// <summary>
        /// Sets the action events on components, MaximumSize and MinumumSize also.
        /// </summary>
        private void AdjustComponent()
        {			
            notificationgroup.Font = Tools.PlainFont;            
            // Add event handlers here
            enablescheduler.CheckedChanged+=new EventHandler(EnableDisableComponents);
			packagetype.SelectedIndexChanged+=new EventHandler(PackageTypeChanged);
			frequency.SelectedIndexChanged+=new EventHandler(FrequencyChanged);
			runon.SelectedIndexChanged+=new EventHandler(RunOnChanged);
			runat.ValueChanged+=new EventHandler(RunAtChanged);			
			radio1.Click+=new EventHandler(Radio1Selected);
			radio2.Click+=new EventHandler(Radio2Selected);
			radio3.Click+=new EventHandler(Radio3Selected);
			includeReboot.CheckedChanged+=new EventHandler(IncludeRebootChanged);

            // Localized lists must replace the designer items before UseInfo selects indexes in
            // them. The handlers registered above are already attached, so they fire while UseInfo
            // runs.
            SetNLSTexts();
            UseInfo(this, EventArgs.Empty);
            
            // Cleared after the first load, so a later Reset on a disabled scheduler keeps the
            // current values instead of reapplying defaults.
            firsttime = false;

            SetMinimumSize();
            SetDefaultLocation();
            ArrangeItems();
            
            SizeChanged+=new EventHandler(AdjustSize);
            
            // Set again here because the layout calls run after UseInfo.
            save.Enabled = false;                                                         

            // Reset reloads the SchedulerInfo passed to the constructor, which this screen never
            // modifies.
            reset.Click+=new EventHandler(UseInfo);

            // The setting is compared after trimming and upper-casing, so " lock " also locks. The
            // lock runs last so nothing earlier in the constructor re-enables the controls.
            if (EnvironmentManager.Instance.SchedulerLock.Trim().ToUpper().Equals(ScheduleUpdates.LOCK))
                Lock_Unlock_All_Components(false);
        }


        /// <summary>
        /// Loads the stored scheduler options or, the first time and when the scheduler is disabled,
        /// sets default values. Afterwards 'Save' and 'Reset' buttons are disabled.
        /// </summary>
        private void UseInfo(Object sender, EventArgs args)
        {
            // Only an enabled SchedulerInfo is copied into the controls. A disabled one keeps its
            // stored values out of the screen.
            if(schedulerinfo.Enabled)
            {
                // If the box was unchecked, this fires EnableDisableComponents, which writes a
                // random Run at time and enables the buttons. The stored RunAt further down and
                // the final EnableSaveAndReset(false) overwrite both.
                enablescheduler.Checked = true;
                switch(schedulerinfo.NotifyOptions)
                {
                    case 0:
                        radio1.Checked = true;
                        selectedradio = 1;
                        includeReboot.Checked = schedulerinfo.IncludReboot;
                        includeReboot.Enabled = true;
                        break;
                    case 1:
                        radio2.Checked = true;
                        selectedradio = 2;                        
                        includeReboot.Enabled = false;
                        includeReboot.Checked = false;
                        break;
                    case 2:
                        radio3.Checked = true;
                        selectedradio = 3;
                        includeReboot.Enabled = false;
                        includeReboot.Checked = false;
                        break;
                }
                SelectedPackageType = (SchedulerInfo.UpdateTypeEnum) schedulerinfo.TypeOfUpdates;
                // Frequency must be set before RunOn, because FrequencyChanged rebuilds the Run on
                // list and restores its placeholder with runondefault true. A RunOn set earlier
                // would be wiped.
                frequency.SelectedIndex = schedulerinfo.Frequency;
                runon.SelectedIndex = 1;
                // Setting index 1 first fires RunOnChanged while runondefault is true, which drops
                // the "none selected" placeholder. The stored RunOn is then applied to the list
                // without it, the same list it was read from when the user saved.
                runon.SelectedIndex = schedulerinfo.RunOn;
                // RunAt is "H:mm" split at the first colon: "7:05" gives hour 7 and minute 5. A
                // value with no colon makes IndexOf return -1, and Substring(0, -1) throws
                // ArgumentOutOfRangeException.
                runat.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                    Int32.Parse(schedulerinfo.RunAt.Substring(0, schedulerinfo.RunAt.IndexOf(":"))),
                    Int32.Parse(schedulerinfo.RunAt.Substring(schedulerinfo.RunAt.IndexOf(":") + 1)), 0);
            }
            else
            {
                
                enablescheduler.Checked = false;
                // Defaults apply only on the first load: placeholder Run on, midnight Run at and
                // notify-only.
                if(firsttime)
                {
                    packagetype.SelectedIndex = 0;
                    frequency.SelectedIndex = 0;
                    runon.SelectedIndex = 0;
                    runat.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                    radio2.Checked = true;
                    selectedradio = 2;    
                }
            }
            // Runs last so all the change handlers fired above leave Save and Reset disabled.
            EnableSaveAndReset(false);
        }


        /// <summary>
        /// Selects correctly localized labels specified in ResourceManager depending on locale settings.
        /// </summary>
        private void SetNLSTexts()
        {
            heading.Text = ResourceManager.GetString("SCHEDULE_UPDATES_HEADING_TEXT");			
            enablescheduler.Text = ResourceManager.GetString("ENABLE_SCHEDULER_TEXT");
            includeReboot.Text = ResourceManager.GetString("INCLUDE_REBOOT_UPDATES_TEXT");
            packagetypelabel.Text = ResourceManager.GetString("SCHEDULER_PACKAGES_TYPE_TEXT");
            packagetype.Items.Clear();
            packagetype.Items.AddRange(new object[] { ResourceManager.GetString("CRITICAL_UPDATES_TEXT"), 
                                                        ResourceManager.GetString("RECOMMENDED_UPDATES_TEXT"),
                                                        ResourceManager.GetString("ALL_UPDATES_TEXT")});
            frequencylabel.Text = ResourceManager.GetString("FREQUENCY_TEXT");
            frequency.Items.Clear();
            frequency.Items.AddRange(new object[] { ResourceManager.GetString("WEEKLY_TEXT"),
                                                      ResourceManager.GetString("MONTHLY_TEXT")});
            runonlabel.Text = ResourceManager.GetString("RUN_ON_TEXT");
            runon.Items.Clear();
            runon.Items.AddRange(new object[] { ResourceManager.GetString("NONE_SELECTED_WEEKLY_TEXT"),
                                                  ResourceManager.GetString("SUNDAY_TEXT"),
                                                  ResourceManager.GetString("MONDAY_TEXT"),
                                                  ResourceManager.GetString("TUESDAY_TEXT"),
                                                  ResourceManager.GetString("WEDNESDAY_TEXT"),
                                                  ResourceManager.GetString("THURSDAY_TEXT"),
                                                  ResourceManager.GetString("FRIDAY_TEXT"),
                                                  ResourceManager.GetString("SATURDAY_TEXT")});
            runatlabel.Text = ResourceManager.GetString("RUN_AT_TEXT");
            notificationgroup.Text = ResourceManager.GetString("NOTIFICATION_TEXT");
            radio1.Text = ResourceManager.GetString("DOWNLOAD_AND_INSTALL_TEXT");
            radio2.Text = ResourceManager.GetString("NOTIFY_TEXT");
            radio3.Text = ResourceManager.GetString("DOWNLOAD_AND_NOTIFY_TEXT");
            reset.Text = ResourceManager.GetString("RESET_TEXT");
            save.Text = ResourceManager.GetString("SAVE_TEXT");
            cancel.Text = ResourceManager.GetString("CANCEL_TEXT");            
        }


        /// <summary>
        /// Sets the minimum size for components depending on label text size. Component sizes set untill
        /// they become wider than defaultX which is default location for all components and is needed
        /// to make sure that not only labels fit the form but also the components so that nothing gets
        /// overwritten.
        /// </summary>
        private void SetMinimumSize()
        {                        
            enablescheduler.Size = Tools.GetLineSize(enablescheduler);

            packagetypelabel.Size = Tools.GetLineSize(packagetypelabel);
            // defaultX becomes the widest of the four labels plus 50. For example, a widest label
            // of 109 pixels puts the inputs at x = 159.
            if(packagetypelabel.Width > defaultX) defaultX = packagetypelabel.Width;
            packagetype.Size = Tools.GetLineSize(packagetype);
            
            frequencylabel.Size = Tools.GetLineSize(frequencylabel);
            if(frequencylabel.Width > defaultX) defaultX = frequencylabel.Width;
            frequency.Size = Tools.GetLineSize(frequency);

            runonlabel.Size = Tools.GetLineSize(runonlabel);
            if(runonlabel.Width > defaultX) defaultX = runonlabel.Width;
            runon.Size = Tools.GetLineSize(runon);

            runatlabel.Size = Tools.GetLineSize(runatlabel);
            if(runatlabel.Width > defaultX) defaultX = runatlabel.Width;

            // Just to be sure that combo boxes have enough room after setting locations again
            defaultX+=50;
        }

        /// <summary>
        /// Calls method ArrangeItems whenever size gets changed.
        /// </summary>
        private void AdjustSize(Object sender, EventArgs args)
        {
            ArrangeItems();
        }

        /// <summary>
        /// Sets all components to default places. This function is called only after
        /// SetMinimumSize function has been once called.
        /// </summary>
        private void SetDefaultLocation()
        {            
            // Only X matters here; ArrangeItems sets every vertical position afterwards.
            packagetype.Location = new Point(defaultX, 0);
            frequency.Location = new Point(defaultX, 0);            
            runon.Location = new Point(defaultX, 0);
            runat.Location = new Point(defaultX, 0);
        }

        /// <summary>
        /// Arranges all items to fit and looks correct in this service's form. This function
        /// is only called after components have been initialized and their minimum sizes have
        /// been set. I.e. if localization changes on-the-fly, you must call 
        /// SetMinimumSize, SetDefaultLocation and ArrangeItem functions again.
        /// </summary>
        private void ArrangeItems()
        {
            int top = 25;
            // The heading's width is tied to the panel on every resize so its text wraps within
            // the visible area.
            heading.Width = Width - 41;
            top+=Tools.ArrangeItem(heading, top, 0);

            top+=Tools.ArrangeItem(enablescheduler, top, 5);

            Tools.ArrangeItem(packagetypelabel, top, 0);
            // The input shares the label's row, shifted up by 3 pixels. Only the input's returned
            // amount advances top, so the label never adds its own row.
            top+=Tools.ArrangeItem(packagetype, top-3, 0);

            Tools.ArrangeItem(frequencylabel, top, 0);
            top+=Tools.ArrangeItem(frequency, top-3, 0);

            Tools.ArrangeItem(runonlabel, top, 0);
            top+=Tools.ArrangeItem(runon, top-3, 0);

            Tools.ArrangeItem(runatlabel, top, 0);
            top+=Tools.ArrangeItem(runat, top-3, 0);

            // The group's top follows the running total from the rows above, so it moves when
            // label heights change.
            notificationgroup.Location = new Point(notificationgroup.Location.X, top);
            notificationgroup.Width = Width-70;
            // Positions inside the group start below the caption height so the first radio clears
            // the group's title.
            int groupTop = SystemInformation.CaptionHeight;
            radio1.Width = notificationgroup.Width - 22;
            groupTop+=Tools.ArrangeItem(radio1, groupTop, 0);
            includeReboot.Width = notificationgroup.Width - 42;
            groupTop+=Tools.ArrangeItem(includeReboot, groupTop, 0);
            radio2.Width = notificationgroup.Width - 22;
            groupTop+=Tools.ArrangeItem(radio2, groupTop, 0);
            radio3.Width = notificationgroup.Width - 22;
            groupTop+=Tools.ArrangeItem(radio3, groupTop, 5);
            // The extra pixel keeps the bottom border of the group from overlapping the last
            // radio.
            notificationgroup.Height = groupTop + 1;
        }



        // EVENT HANDLERS

        /// <summary>
        /// Enables or disables components depending on is 'Set scheduler' checked or not.
        /// This functions also enables save button and/or reset button componets if schedule
        /// options has differed from starting options.
        /// </summary>
        private void EnableDisableComponents(Object sender, EventArgs args)
        {
            // Reboot enabling is left to the radio handlers, since it depends on which radio is
            // chosen; disabling picks radio2, so it disables the checkbox as Radio2Selected does.
            bool enable = enablescheduler.Checked;
            packagetypelabel.Enabled = enable;
            packagetype.Enabled = enable;
            frequencylabel.Enabled = enable;
            frequency.Enabled = enable;
            runonlabel.Enabled = enable;
            runon.Enabled = enable;
            runatlabel.Enabled = enable;
            runat.Enabled = enable;
            notificationgroup.Enabled = enable;
            radio1.Enabled = enable;
            radio2.Enabled = enable;
            radio3.Enabled = enable;
            if(!enable)
            {                
                radio2.Checked = true;
                includeReboot.Enabled = false;
                includeReboot.Checked = false;
                selectedradio = 2;
                packagetype.SelectedIndex = 0;
                // Selecting 1 and then 0 always raises SelectedIndexChanged, even when weekly was
                // already chosen. FrequencyChanged therefore rebuilds the weekly list with its
                // placeholder selected.
                frequency.SelectedIndex = 1;
                frequency.SelectedIndex = 0;
                runat.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                // This is set after the runat assignment because that assignment fires
                // RunAtChanged, which clears the flag.
                runatdefault = true;
            }
            else
            {
                Random rnd = new Random();
                // Random.Next treats its upper bound as exclusive, so the hour is 0 to 22 and the
                // minute 0 to 58. The new value also fires RunAtChanged, which marks Run at as
                // changed.
                runat.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, rnd.Next(0,23), rnd.Next(0, 59), 0);
            }
    
            EnableSaveAndReset(true);
        }

        /// <summary>
        /// Passing false disables every input including the enable checkbox; Save, Reset and Cancel
        /// are left as they are.
        /// </summary>
        private void Lock_Unlock_All_Components(Boolean b)
        {
            enablescheduler.Enabled = b;
            packagetypelabel.Enabled = b;
            packagetype.Enabled = b;
            frequencylabel.Enabled = b;
            frequency.Enabled = b;
            runonlabel.Enabled = b;
            runon.Enabled = b;
            runatlabel.Enabled = b;
            runat.Enabled = b;
            notificationgroup.Enabled = b;
            radio1.Enabled = b;
            radio2.Enabled = b;
            radio3.Enabled = b;

        }

        /// <summary>
        /// Called when the package type selection changes; enables 'Save' and 'Reset' buttons
        /// as far as EnableSaveAndReset allows.
        /// </summary>
        private void PackageTypeChanged(Object sender, EventArgs args)
        {
            EnableSaveAndReset(true);
        }

        /// <summary>
        /// Called when frequency option changes from weekly to monthly or 
        /// from monthly to weekly. This function changes Run on combo box
        /// items depending on weekly or monthly.
        /// </summary>
        private void FrequencyChanged(Object sender, EventArgs args)
        {
            runon.Items.Clear();
            if(frequency.SelectedIndex == 0) // weekly
            {
                runon.Items.AddRange(new string[] {                                                      
                                                      ResourceManager.GetString("NONE_SELECTED_WEEKLY_TEXT"),  
                                                      ResourceManager.GetString("SUNDAY_TEXT"),                                              
                                                      ResourceManager.GetString("MONDAY_TEXT"),                                              
                                                      ResourceManager.GetString("TUESDAY_TEXT"),                                              
                                                      ResourceManager.GetString("WEDNESDAY_TEXT"),                                              
                                                      ResourceManager.GetString("THURSDAY_TEXT"),                                              
                                                      ResourceManager.GetString("FRIDAY_TEXT"),                                              
                                                      ResourceManager.GetString("SATURDAY_TEXT")});                    
                // The flag is dropped while index 0 is selected so RunOnChanged leaves the new
                // placeholder in place. It is then raised to mark the list as untouched.
                runondefault = false;
                runon.SelectedIndex = 0;
                runondefault = true;
                EnableSaveAndReset(true);
            }
            else // monthly
            {
                runon.Items.AddRange(new object[] { ResourceManager.GetString("NONE_SELECTED_MONTHLY_TEXT"),
                                                      "1",
                                                      "2",
                                                      "3",
                                                      "4",
                                                      "5",
                                                      "6",
                                                      "7",
                                                      "8",
                                                      "9",
                                                      "10",
                                                      "11",
                                                      "12",
                                                      "13",
                                                      "14",
                                                      "15",
                                                      "16",
                                                      "17",
                                                      "18",
                                                      "19",
                                                      "20",
                                                      "21",
                                                      "22",
                                                      "23",
                                                      "24",
                                                      "25",
                                                      "26",
                                                      "27",
                                                      "28"});
                runondefault = false;
                runon.SelectedIndex = 0;
                runondefault = true;
                EnableSaveAndReset(true);
            }
            // The monthly and weekly lists differ in width, so the combo box is re-measured after
            // every rebuild.
            runon.Size = Tools.GetLineSize(runon);
            runon.Invalidate();

        }

        /// <summary>
        /// This function makes sure that if user has selected any other item from
        /// the "Run on" combo box, the "none selected" item gets removed from it.
        /// </summary>
        private void RunOnChanged(Object sender, EventArgs args)
        {
            if(runondefault && runon.SelectedIndex != 0)
            {
                // Removing item 0 shifts every remaining index down by one. It happens only once
                // per list build, because runondefault stays false until FrequencyChanged rebuilds
                // the list. The flag drops first, as the removal may raise this event again.
                runondefault = false;
                runon.Items.RemoveAt(0);
            }
            EnableSaveAndReset(true);
        }

        /// <summary>
        /// This function makes sure that if user has changed 'Run at' time, then
        /// field runatdefault status changes to false.
        /// </summary>
        private void RunAtChanged(Object sender, EventArgs args)
        {
            if(runatdefault)
                runatdefault = false;
            EnableSaveAndReset(true);
        }

        /// <summary>
        /// Invokes when event of selecting radio1 occurs. This functions makes sure that
        /// 'Include reboot updates' checkbox has been enabled and checked.
        /// 'Save' and 'Reset' buttons are enabled.
        /// </summary>
        private void Radio1Selected(Object sender, EventArgs args)
        {            
            selectedradio = 1;
            includeReboot.Enabled = true;
            // Only radio1 (NotifyOptions 0) uses the reboot option, so choosing it enables the
            // checkbox and checks it by default.
            includeReboot.Checked = true;
            EnableSaveAndReset(true);
            // The combo box is re-measured and repainted after every radio change.
            packagetype.Size = Tools.GetLineSize(packagetype);
            packagetype.Invalidate();
        }

        /// <summary>
        /// Whenever 'Include reboot updates' change state, this function enables 'Save' button.
        /// </summary>
        private void IncludeRebootChanged(Object sender, EventArgs args)
        {
            EnableSaveAndReset(true);
        }

        /// <summary>
        /// Invokes when event of selecting radio2 occurs. This functions makes sure that
        /// 'Include reboot updates' checkbox gets disabled and unchecked, 'Save' and 'Reset' are enabled.
        /// </summary>
        private void Radio2Selected(Object sender, EventArgs args)
        {
            selectedradio = 2;
            includeReboot.Enabled = false;
            includeReboot.Checked = false;
            EnableSaveAndReset(true);
            packagetype.Size = Tools.GetLineSize(packagetype);
            packagetype.Invalidate();
        }

        /// <summary>
        /// Invokes when event of selecting radio3 occurs. This functions makes sure that
        /// 'Include reboot updates' checkbox gets disabled and unchecked, 'Save' and 'Reset' are enabled.
        /// </summary>
        private void Radio3Selected(Object sender, EventArgs args)
        {
            selectedradio = 3;
            includeReboot.Enabled = false;
            includeReboot.Checked = false;
            // Radio3 maps to NotifyOptions 2 and, like radio2, never carries a reboot choice, so
            // the checkbox is cleared as well as disabled.
            EnableSaveAndReset(true);
            packagetype.Size = Tools.GetLineSize(packagetype);
            packagetype.Invalidate();
        }

        /// <summary>
        /// Enables or disables 'Save' and 'Reset' buttons. When enabling and the scheduler is
        /// enabled, 'Save' is enabled only after both 'Run on' and 'Run at' have been changed.
        /// </summary>
        private void EnableSaveAndReset(bool enable)
        {            
            if(enable)
            {
                // While the scheduler is enabled, Save requires both Run on and Run at to have
                // left their defaults. Disabling the scheduler can always be saved.
                if((!runondefault && !runatdefault) || !enablescheduler.Checked)
                    save.Enabled = enable;
                else 
                    save.Enabled = false;
            }
            else
                save.Enabled = enable;
            // Reset follows the request directly, and ChangesMade reads it as the "anything
            // changed" flag.
            reset.Enabled = enable;                
        }

        

        #endregion

        #region Implement FocusScreen

        /// <summary>
        /// Places focus on appropriate component on this screen.
        /// </summary>
        public void SetFocusScreen()
        {
            enablescheduler.Focus();
        }


        /// <summary>
        /// Implements FocusScreen method to set action event handlers
        /// for button components.
        /// </summary>
        /// <param name="eh">Array of event handlers. Lengh of array is 2, first is save and second cancel event handler.</param>
        public void SetActions(EventHandler[] eh)
        {

            // The array must have at least two entries: save first, then cancel. A shorter array
            // throws IndexOutOfRangeException.
            save.Click += eh[0];
            cancel.Click += eh[1];
        }

        #endregion

        #region Global class fields
        
        /// <summary>
        /// This object is used to store scheduler options past and current.
        /// </summary>
        private SchedulerInfo schedulerinfo;
        
        /// <summary>
        /// This boolean field tells, if first time, i.e. if Use Info function first time 
        /// called or not.
        /// </summary>
        private bool firsttime = true;
        
        /// <summary>
        /// This boolean field tells is Run on items changed at all or not. 
        /// This way we will know if to enable save button or not.
        /// </summary>
        private bool runondefault = true;
        
        /// <summary>
        /// This boolean field tells about RunAt value has not changed and
        /// if so is the value to default (DateTime.Now - zero hour, zero minutes).
        /// </summary>
        private bool runatdefault = true;

        /// <summary>
        /// This int value tells which radio button is selected.
        /// </summary>
        private int selectedradio = 2;

        /// <summary>
        /// This int value tells which is miniumum value for X component
        /// in which all gets in order. It is calculated in SetMinimumSize
        /// function.
        /// </summary>
        int defaultX = 0;

        #endregion
    }
}

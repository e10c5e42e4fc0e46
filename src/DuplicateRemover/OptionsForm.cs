/*
 * Lets the user choose which item types and fields must match for records to count as duplicates,
 * stores those choices in ProgramOptions, then runs removal on a folder the user picks. On load it
 * checks the licence key, enables or disables controls by licence status, and fills the checkboxes
 * from the stored options. Each type has a master checkbox whose handler enables its group box and
 * sets every field box in it to match. The Delete Duplicates button validates, stores and saves
 * the options before any folder is chosen. Each licence dialog is followed by another pass of the
 * licence gating.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Outlook.Utility;

namespace DuplicateRemover
{
	public class OptionsForm : System.Windows.Forms.Form
	{
		#region Private Members

		private System.Windows.Forms.CheckBox appLocation;
		private System.Windows.Forms.CheckBox appStartDate;
		private System.Windows.Forms.CheckBox appSubject;
		private System.Windows.Forms.Button btDedupe;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private System.Windows.Forms.CheckBox contactsName;
		private System.Windows.Forms.CheckBox tasksDueDate;

		/// <summary>
		/// Created anew from the folder chosen in each DeleteDuplicates run; its FolderUtility is
		/// passed to the progress dialog.
		/// </summary>
		private Outlook.Utility.Utilities m_utilities;
		private System.Windows.Forms.CheckBox tasksStartDate;
		private System.Windows.Forms.CheckBox appEndDate;
		private System.Windows.Forms.CheckBox contactsBusinessPhone;
		private System.Windows.Forms.CheckBox contactsMobilePhone;
		private System.Windows.Forms.CheckBox contactsCompany;
		private System.Windows.Forms.CheckBox contactsEmail;
		/// <summary>
		/// appAll, tasksAll, contactsAll and cbMail are the master boxes for the item types.
		/// Licence gating enables or disables only these four and btDedupe, and each master's
		/// handler enables the group box that holds its field boxes.
		/// </summary>
		private System.Windows.Forms.CheckBox appAll;
		private System.Windows.Forms.CheckBox tasksAll;
	
		private System.Windows.Forms.CheckBox contactsAll;
		
		private System.Windows.Forms.GroupBox gbAppointments;
		private System.Windows.Forms.GroupBox gbContacts;
		private System.Windows.Forms.GroupBox gbTasks;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.CheckBox tasksSubject;
		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.Label lblExample;
		private System.Windows.Forms.GroupBox gbMail;
		private System.Windows.Forms.CheckBox cbFrom;
		private System.Windows.Forms.CheckBox cbTo;
		private System.Windows.Forms.CheckBox cbMailSubject;

		private System.Windows.Forms.CheckBox cbMail;
		private System.Windows.Forms.Button btPurchase;
		private System.Windows.Forms.CheckBox cbSentOn;
		private System.Windows.Forms.CheckBox cbBody;
		private System.Windows.Forms.Button btRegister;
		/// <summary>
		/// The designer text holds {0} and {1} placeholders, which EnableControlsAccordingToLicense
		/// fills in when the trial has ended.
		/// </summary>
		private System.Windows.Forms.Label lblTrialEnd;
		private System.Windows.Forms.Button btRegisterFullVersion;
		#endregion

		/// <summary>
		/// The licence and stored options are not read here but in the Load event, after the
		/// controls exist.
		/// </summary>
		public OptionsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			components = null;
			InitializeComponent();
			Icon = Properties.Resources.app;
		}

		/// <summary>
		/// Returns false and tells the user when no item type is chosen, or when a chosen
		/// appointments, contacts, tasks or mail group has fewer than 2 matching fields.
		/// </summary>
		bool ValidateSettings()
		{
			if(!appAll.Checked && !contactsAll.Checked && !tasksAll.Checked && !cbMail.Checked)
			{
				DuplicateRemover.MB.ShowInfo("You must select at least one type of duplicates to delete");
				return false;
			}
			
			if(appAll.Checked)
			{
				// Example: Start Date and Subject checked gives a count of 2, which passes;
				// Subject alone gives 1, which fails. Groups are checked in the order
				// appointments, contacts, tasks, mail, and only the first failing group is
				// reported.
				int count = 0;
				if(appStartDate.Checked) count++;
				if(appEndDate.Checked) count++;
				if(appSubject.Checked) count++;
				if(appLocation.Checked) count++;
				
				if(count < 2)
				{
					DuplicateRemover.MB.ShowInfo("You should check at least 2 options in Appointments Group");
					return false;
				}
			}
			
			if(contactsAll.Checked)
			{
				int count = 0;				
				if(contactsName.Checked) count++;
				if(contactsBusinessPhone.Checked) count++;
				if(contactsMobilePhone.Checked) count++;
				if(contactsCompany.Checked) count++;
				if(contactsEmail.Checked) count++;

				if(count < 2)
				{
					DuplicateRemover.MB.ShowInfo("You should check at least 2 options in Contacts Group");
					return false;
				}
			}
			
			if(tasksAll.Checked)
			{
				int count = 0;
				if(tasksStartDate.Checked) count++;
				if(tasksDueDate.Checked) count++;
				if(tasksSubject.Checked) count++;
				
				if(count < 2)
				{
					DuplicateRemover.MB.ShowInfo("You should check at least 2 options in Tasks Group");
					return false;
				}
			}	

			if(cbMail.Checked)
			{
				int count = 0;
				if(cbFrom.Checked) count++;
				if(cbTo.Checked) count++;
				if(cbMailSubject.Checked) count++;
				if(cbSentOn.Checked) count++;
				if(cbBody.Checked) count++;

				if(count < 2)
				{
					DuplicateRemover.MB.ShowInfo("You should check at least 2 options in Mail Group");
					return false;
				}
			}
			return true;		
		}

		/// <summary>
		/// Lets the user pick a folder and runs removal on it through a ProgressDialog that is
		/// given this form. The inner catch handles failures while the folder dialog is shown or
		/// removal runs. The outer catch handles failures in creating the folder dialog or in
		/// ReleaseOutlook, and reports them as either a UAC or an Outlook problem.
		/// </summary>
		void DeleteDuplicates()
		{
			// Disabling the form blocks further clicks while the modal dialogs run. It is enabled
			// again at the end, after either catch.
			Enabled = false;
			try
			{
				Outlook.Utility.ChooseFolderDialog folderDialog = new Outlook.Utility.ChooseFolderDialog();

				try
				{
					//dialog might be running on the back at this point, need to get it to the front
					this.SendToBack();
					DialogResult res = folderDialog.ShowDialog();
					// Setting TopMost on and off, with a refresh after each change, raises this
					// form above other windows after the dialog closes without keeping it topmost.
					TopMost = true;
					this.Refresh();
					TopMost = false;
					this.Refresh();

					if(res == DialogResult.OK)
					{
						m_utilities = new Utilities(folderDialog.Folder);
						ProgressDialog progDialog = new ProgressDialog();
						progDialog.BringToFront();

						progDialog.ShowRemovingDialog(m_utilities.FolderUtility, this);
					}
				}
				catch(Exception)
				{
					DuplicateRemover.MB.ShowError("Error creating folders list");
				}			
				// Runs whether or not the inner block threw, but is skipped when creating the
				// dialog itself threw.
				folderDialog.ReleaseOutlook();
			}
			catch(Exception)
			{
				// uacInfo stays null when IsUACEnabledOS returns false, so the HasValue test sends
				// that case to the generic Outlook message.
				MelbeRel.ElevationInfoOS? uacInfo = null;
				if(MelbeRel.VistaTools.IsUACEnabledOS())
				{
					uacInfo = MelbeRel.VistaTools.GetUACInfo();
				}
				if(uacInfo.HasValue && uacInfo.Value.ElevantEnabled &&
					uacInfo.Value.ElevantType == MelbeRel.ELEVATION_STATE.ElevationDisabled)
				{
					DuplicateRemover.MB.ShowError("UAC (User Account Control) is turned off in your Vista operation system. Please turn on UAC and restart your computer.");
				}
				else
				{
					DuplicateRemover.MB.ShowError("Can't create Outlook object, make sure you have Outlook installed");
				}
			}
			
			// Applies the licence gating again before the form is enabled, so btDedupe and the
			// master boxes match the current status.
			EnableControlsAccordingToLicense();
			Enabled = true;
		}


		#region Events
			/// <summary>
			/// Returns without saving if validation fails. Otherwise the options are stored and
			/// written to disk before removal starts, so they are kept whatever the removal
			/// outcome.
			/// </summary>
			private void btDedupe_Click(object sender, System.EventArgs e)
			{
				if(!ValidateSettings()) return;

				SetProperties();
				ProgramOptions.SaveXml();

				DeleteDuplicates();
			}

			/// <summary>
			/// Clean up any resources being used.
			/// </summary>
			protected override void Dispose( bool disposing )
			{
				if (disposing)
				{
					if( components != null ) components.Dispose();
				}
				base.Dispose (disposing);
			}

			/// <summary>
			/// Loads each checkbox from its stored key, defaulting to false. Each master box is set
			/// before its field boxes because changing a master fires its CheckedChanged handler,
			/// which overwrites every field box in its group. The field reads that follow then
			/// restore the stored field choices.
			/// </summary>
			private void GetProperties()
			{
				appAll.Checked = ProgramOptions.GetBoolProperty("AppAll", false);
				appStartDate.Checked = ProgramOptions.GetBoolProperty("AppStartDate", false);
				appEndDate.Checked = ProgramOptions.GetBoolProperty("AppEndDate", false);
				appSubject.Checked = ProgramOptions.GetBoolProperty("AppSubject", false);
				appLocation.Checked = ProgramOptions.GetBoolProperty("AppLocation", false);

				contactsAll.Checked = ProgramOptions.GetBoolProperty("ContactsAll", false);
				contactsName.Checked = ProgramOptions.GetBoolProperty("ContactsName", false);
				contactsBusinessPhone.Checked = ProgramOptions.GetBoolProperty("ContactsBusinessPhone", false);
				contactsMobilePhone.Checked = ProgramOptions.GetBoolProperty("ContactsMobilePhone", false);
				contactsCompany.Checked = ProgramOptions.GetBoolProperty("ContactsCompany", false);
				contactsEmail.Checked = ProgramOptions.GetBoolProperty("ContactsEmail", false);
				 
				tasksAll.Checked = ProgramOptions.GetBoolProperty("TasksAll", false);
				tasksStartDate.Checked = ProgramOptions.GetBoolProperty("TasksStartDate", false);
				tasksDueDate.Checked = ProgramOptions.GetBoolProperty("TasksDueDate", false);
				tasksSubject.Checked = ProgramOptions.GetBoolProperty("TasksSubject", false);			

				cbMail.Checked = ProgramOptions.GetBoolProperty("Mail", false);
				cbFrom.Checked = ProgramOptions.GetBoolProperty("MailFrom", false);
				cbTo.Checked = ProgramOptions.GetBoolProperty("MailTo", false);
				cbMailSubject.Checked = ProgramOptions.GetBoolProperty("MailSubject", false);
				cbSentOn.Checked = ProgramOptions.GetBoolProperty("MailSentOn", false);
				cbBody.Checked = ProgramOptions.GetBoolProperty("MailBody", false);
			}
		#endregion

		#region Windows Form Designer generated code
			/// <summary>
			/// Required method for Designer support - do not modify
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{
				this.gbAppointments = new System.Windows.Forms.GroupBox();
				this.appEndDate = new System.Windows.Forms.CheckBox();
				this.appLocation = new System.Windows.Forms.CheckBox();
				this.appSubject = new System.Windows.Forms.CheckBox();
				this.appStartDate = new System.Windows.Forms.CheckBox();
				this.gbContacts = new System.Windows.Forms.GroupBox();
				this.contactsEmail = new System.Windows.Forms.CheckBox();
				this.contactsCompany = new System.Windows.Forms.CheckBox();
				this.contactsMobilePhone = new System.Windows.Forms.CheckBox();
				this.contactsBusinessPhone = new System.Windows.Forms.CheckBox();
				this.contactsName = new System.Windows.Forms.CheckBox();
				this.gbTasks = new System.Windows.Forms.GroupBox();
				this.tasksSubject = new System.Windows.Forms.CheckBox();
				this.tasksDueDate = new System.Windows.Forms.CheckBox();
				this.tasksStartDate = new System.Windows.Forms.CheckBox();
				this.btDedupe = new System.Windows.Forms.Button();
				this.appAll = new System.Windows.Forms.CheckBox();
				this.tasksAll = new System.Windows.Forms.CheckBox();
				this.contactsAll = new System.Windows.Forms.CheckBox();
				this.btnExit = new System.Windows.Forms.Button();
				this.lblHeader = new System.Windows.Forms.Label();
				this.lblExample = new System.Windows.Forms.Label();
				this.gbMail = new System.Windows.Forms.GroupBox();
				this.cbFrom = new System.Windows.Forms.CheckBox();
				this.cbTo = new System.Windows.Forms.CheckBox();
				this.cbMailSubject = new System.Windows.Forms.CheckBox();
				this.cbSentOn = new System.Windows.Forms.CheckBox();
				this.cbBody = new System.Windows.Forms.CheckBox();
				this.cbMail = new System.Windows.Forms.CheckBox();
				this.btPurchase = new System.Windows.Forms.Button();
				this.btRegister = new System.Windows.Forms.Button();
				this.lblTrialEnd = new System.Windows.Forms.Label();
				this.btRegisterFullVersion = new System.Windows.Forms.Button();
				this.gbAppointments.SuspendLayout();
				this.gbContacts.SuspendLayout();
				this.gbTasks.SuspendLayout();
				this.gbMail.SuspendLayout();
				this.SuspendLayout();
				// 
				// gbAppointments
				// 
				this.gbAppointments.Controls.Add(this.appEndDate);
				this.gbAppointments.Controls.Add(this.appLocation);
				this.gbAppointments.Controls.Add(this.appSubject);
				this.gbAppointments.Controls.Add(this.appStartDate);
				this.gbAppointments.Enabled = false;
				this.gbAppointments.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.gbAppointments.Location = new System.Drawing.Point(8, 88);
				this.gbAppointments.Name = "gbAppointments";
				this.gbAppointments.Size = new System.Drawing.Size(136, 88);
				this.gbAppointments.TabIndex = 1;
				this.gbAppointments.TabStop = false;
				// 
				// appEndDate
				// 
				this.appEndDate.AutoSize = true;
				this.appEndDate.Enabled = false;
				this.appEndDate.Location = new System.Drawing.Point(8, 32);
				this.appEndDate.Name = "appEndDate";
				this.appEndDate.Size = new System.Drawing.Size(99, 17);
				this.appEndDate.TabIndex = 1;
				this.appEndDate.Text = "End Date/Time";
				// 
				// appLocation
				// 
				this.appLocation.AutoSize = true;
				this.appLocation.Enabled = false;
				this.appLocation.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.appLocation.Location = new System.Drawing.Point(8, 64);
				this.appLocation.Name = "appLocation";
				this.appLocation.Size = new System.Drawing.Size(73, 18);
				this.appLocation.TabIndex = 3;
				this.appLocation.Text = "Location";
				this.appLocation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OptionsForm_KeyPress);
				// 
				// appSubject
				// 
				this.appSubject.AutoSize = true;
				this.appSubject.Enabled = false;
				this.appSubject.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.appSubject.Location = new System.Drawing.Point(8, 48);
				this.appSubject.Name = "appSubject";
				this.appSubject.Size = new System.Drawing.Size(68, 18);
				this.appSubject.TabIndex = 2;
				this.appSubject.Text = "Subject";
				this.appSubject.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OptionsForm_KeyPress);
				// 
				// appStartDate
				// 
				this.appStartDate.AutoSize = true;
				this.appStartDate.Enabled = false;
				this.appStartDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.appStartDate.Location = new System.Drawing.Point(8, 16);
				this.appStartDate.Name = "appStartDate";
				this.appStartDate.Size = new System.Drawing.Size(108, 18);
				this.appStartDate.TabIndex = 0;
				this.appStartDate.Text = "Start Date/Time";
				this.appStartDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OptionsForm_KeyPress);
				// 
				// gbContacts
				// 
				this.gbContacts.Controls.Add(this.contactsEmail);
				this.gbContacts.Controls.Add(this.contactsCompany);
				this.gbContacts.Controls.Add(this.contactsMobilePhone);
				this.gbContacts.Controls.Add(this.contactsBusinessPhone);
				this.gbContacts.Controls.Add(this.contactsName);
				this.gbContacts.Enabled = false;
				this.gbContacts.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.gbContacts.Location = new System.Drawing.Point(8, 184);
				this.gbContacts.Name = "gbContacts";
				this.gbContacts.Size = new System.Drawing.Size(136, 104);
				this.gbContacts.TabIndex = 5;
				this.gbContacts.TabStop = false;
				// 
				// contactsEmail
				// 
				this.contactsEmail.AutoSize = true;
				this.contactsEmail.Enabled = false;
				this.contactsEmail.Location = new System.Drawing.Point(8, 80);
				this.contactsEmail.Name = "contactsEmail";
				this.contactsEmail.Size = new System.Drawing.Size(51, 17);
				this.contactsEmail.TabIndex = 4;
				this.contactsEmail.Text = "Email";
				// 
				// contactsCompany
				// 
				this.contactsCompany.AutoSize = true;
				this.contactsCompany.Enabled = false;
				this.contactsCompany.Location = new System.Drawing.Point(8, 64);
				this.contactsCompany.Name = "contactsCompany";
				this.contactsCompany.Size = new System.Drawing.Size(70, 17);
				this.contactsCompany.TabIndex = 3;
				this.contactsCompany.Text = "Company";
				// 
				// contactsMobilePhone
				// 
				this.contactsMobilePhone.AutoSize = true;
				this.contactsMobilePhone.Enabled = false;
				this.contactsMobilePhone.Location = new System.Drawing.Point(8, 48);
				this.contactsMobilePhone.Name = "contactsMobilePhone";
				this.contactsMobilePhone.Size = new System.Drawing.Size(91, 17);
				this.contactsMobilePhone.TabIndex = 2;
				this.contactsMobilePhone.Text = "Mobile Phone";
				// 
				// contactsBusinessPhone
				// 
				this.contactsBusinessPhone.AutoSize = true;
				this.contactsBusinessPhone.Enabled = false;
				this.contactsBusinessPhone.Location = new System.Drawing.Point(8, 32);
				this.contactsBusinessPhone.Name = "contactsBusinessPhone";
				this.contactsBusinessPhone.Size = new System.Drawing.Size(102, 17);
				this.contactsBusinessPhone.TabIndex = 1;
				this.contactsBusinessPhone.Text = "Business Phone";
				// 
				// contactsName
				// 
				this.contactsName.AutoSize = true;
				this.contactsName.Enabled = false;
				this.contactsName.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.contactsName.Location = new System.Drawing.Point(8, 16);
				this.contactsName.Name = "contactsName";
				this.contactsName.Size = new System.Drawing.Size(79, 18);
				this.contactsName.TabIndex = 0;
				this.contactsName.Text = "Full Name";
				this.contactsName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OptionsForm_KeyPress);
				// 
				// gbTasks
				// 
				this.gbTasks.Controls.Add(this.tasksSubject);
				this.gbTasks.Controls.Add(this.tasksDueDate);
				this.gbTasks.Controls.Add(this.tasksStartDate);
				this.gbTasks.Enabled = false;
				this.gbTasks.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.gbTasks.Location = new System.Drawing.Point(152, 88);
				this.gbTasks.Name = "gbTasks";
				this.gbTasks.Size = new System.Drawing.Size(136, 88);
				this.gbTasks.TabIndex = 3;
				this.gbTasks.TabStop = false;
				// 
				// tasksSubject
				// 
				this.tasksSubject.AutoSize = true;
				this.tasksSubject.Enabled = false;
				this.tasksSubject.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.tasksSubject.Location = new System.Drawing.Point(8, 48);
				this.tasksSubject.Name = "tasksSubject";
				this.tasksSubject.Size = new System.Drawing.Size(68, 18);
				this.tasksSubject.TabIndex = 2;
				this.tasksSubject.Text = "Subject";
				this.tasksSubject.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OptionsForm_KeyPress);
				// 
				// tasksDueDate
				// 
				this.tasksDueDate.AutoSize = true;
				this.tasksDueDate.Enabled = false;
				this.tasksDueDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.tasksDueDate.Location = new System.Drawing.Point(8, 32);
				this.tasksDueDate.Name = "tasksDueDate";
				this.tasksDueDate.Size = new System.Drawing.Size(78, 18);
				this.tasksDueDate.TabIndex = 1;
				this.tasksDueDate.Text = "Due Date";
				this.tasksDueDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OptionsForm_KeyPress);
				// 
				// tasksStartDate
				// 
				this.tasksStartDate.AutoSize = true;
				this.tasksStartDate.Enabled = false;
				this.tasksStartDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.tasksStartDate.Location = new System.Drawing.Point(8, 16);
				this.tasksStartDate.Name = "tasksStartDate";
				this.tasksStartDate.Size = new System.Drawing.Size(80, 18);
				this.tasksStartDate.TabIndex = 0;
				this.tasksStartDate.Text = "Start Date";
				this.tasksStartDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OptionsForm_KeyPress);
				// 
				// btDedupe
				// 
				this.btDedupe.Enabled = false;
				this.btDedupe.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.btDedupe.Location = new System.Drawing.Point(296, 229);
				this.btDedupe.Name = "btDedupe";
				this.btDedupe.Size = new System.Drawing.Size(136, 24);
				this.btDedupe.TabIndex = 12;
				this.btDedupe.Text = "Delete Duplicates";
				this.btDedupe.Click += new System.EventHandler(this.btDedupe_Click);
				// 
				// appAll
				// 
				this.appAll.AutoSize = true;
				this.appAll.Location = new System.Drawing.Point(16, 88);
				this.appAll.Name = "appAll";
				this.appAll.Size = new System.Drawing.Size(90, 17);
				this.appAll.TabIndex = 2;
				this.appAll.Text = "Appointments";
				this.appAll.CheckedChanged += new System.EventHandler(this.appAll_CheckedChanged);
				// 
				// tasksAll
				// 
				this.tasksAll.AutoSize = true;
				this.tasksAll.Location = new System.Drawing.Point(160, 88);
				this.tasksAll.Name = "tasksAll";
				this.tasksAll.Size = new System.Drawing.Size(55, 17);
				this.tasksAll.TabIndex = 4;
				this.tasksAll.Text = "Tasks";
				this.tasksAll.CheckedChanged += new System.EventHandler(this.tasksAll_CheckedChanged);
				// 
				// contactsAll
				// 
				this.contactsAll.AutoSize = true;
				this.contactsAll.Location = new System.Drawing.Point(16, 184);
				this.contactsAll.Name = "contactsAll";
				this.contactsAll.Size = new System.Drawing.Size(68, 17);
				this.contactsAll.TabIndex = 6;
				this.contactsAll.Text = "Contacts";
				this.contactsAll.CheckedChanged += new System.EventHandler(this.contactsAll_CheckedChanged);
				// 
				// btnExit
				// 
				this.btnExit.Location = new System.Drawing.Point(296, 262);
				this.btnExit.Name = "btnExit";
				this.btnExit.Size = new System.Drawing.Size(136, 24);
				this.btnExit.TabIndex = 13;
				this.btnExit.Text = "Exit";
				this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
				// 
				// lblHeader
				// 
				this.lblHeader.BackColor = System.Drawing.SystemColors.ControlLightLight;
				this.lblHeader.Dock = System.Windows.Forms.DockStyle.Top;
				this.lblHeader.Location = new System.Drawing.Point(0, 0);
				this.lblHeader.Name = "lblHeader";
				this.lblHeader.Size = new System.Drawing.Size(434, 54);
				this.lblHeader.TabIndex = 0;
				this.lblHeader.Text = "Two or more Outlook records will only be considered duplicates if all of the crit" +
					"eria below are identical for each record. This criterion is not customizable.";
				// 
				// lblExample
				// 
				this.lblExample.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
					| System.Windows.Forms.AnchorStyles.Right)));
				this.lblExample.Location = new System.Drawing.Point(0, 54);
				this.lblExample.Name = "lblExample";
				this.lblExample.Size = new System.Drawing.Size(434, 31);
				this.lblExample.TabIndex = 0;
				this.lblExample.Text = "Choose the Outlook folder type(s) to include in the duplicate removal process.";
				this.lblExample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// gbMail
				// 
				this.gbMail.Controls.Add(this.cbFrom);
				this.gbMail.Controls.Add(this.cbTo);
				this.gbMail.Controls.Add(this.cbMailSubject);
				this.gbMail.Controls.Add(this.cbSentOn);
				this.gbMail.Controls.Add(this.cbBody);
				this.gbMail.Enabled = false;
				this.gbMail.Location = new System.Drawing.Point(151, 185);
				this.gbMail.Name = "gbMail";
				this.gbMail.Size = new System.Drawing.Size(137, 103);
				this.gbMail.TabIndex = 7;
				this.gbMail.TabStop = false;
				// 
				// cbFrom
				// 
				this.cbFrom.AutoSize = true;
				this.cbFrom.Enabled = false;
				this.cbFrom.Location = new System.Drawing.Point(9, 16);
				this.cbFrom.Name = "cbFrom";
				this.cbFrom.Size = new System.Drawing.Size(91, 17);
				this.cbFrom.TabIndex = 0;
				this.cbFrom.Text = "Sender Name";
				// 
				// cbTo
				// 
				this.cbTo.AutoSize = true;
				this.cbTo.Enabled = false;
				this.cbTo.Location = new System.Drawing.Point(9, 32);
				this.cbTo.Name = "cbTo";
				this.cbTo.Size = new System.Drawing.Size(39, 17);
				this.cbTo.TabIndex = 1;
				this.cbTo.Text = "To";
				// 
				// cbMailSubject
				// 
				this.cbMailSubject.AutoSize = true;
				this.cbMailSubject.Enabled = false;
				this.cbMailSubject.Location = new System.Drawing.Point(9, 48);
				this.cbMailSubject.Name = "cbMailSubject";
				this.cbMailSubject.Size = new System.Drawing.Size(62, 17);
				this.cbMailSubject.TabIndex = 2;
				this.cbMailSubject.Text = "Subject";
				// 
				// cbSentOn
				// 
				this.cbSentOn.AutoSize = true;
				this.cbSentOn.Enabled = false;
				this.cbSentOn.Location = new System.Drawing.Point(9, 64);
				this.cbSentOn.Name = "cbSentOn";
				this.cbSentOn.Size = new System.Drawing.Size(74, 17);
				this.cbSentOn.TabIndex = 3;
				this.cbSentOn.Text = "Sent Time";
				// 
				// cbBody
				// 
				this.cbBody.AutoSize = true;
				this.cbBody.Enabled = false;
				this.cbBody.Location = new System.Drawing.Point(9, 80);
				this.cbBody.Name = "cbBody";
				this.cbBody.Size = new System.Drawing.Size(93, 17);
				this.cbBody.TabIndex = 4;
				this.cbBody.Text = "Message Text";
				// 
				// cbMail
				// 
				this.cbMail.AutoSize = true;
				this.cbMail.Location = new System.Drawing.Point(160, 184);
				this.cbMail.Name = "cbMail";
				this.cbMail.Size = new System.Drawing.Size(45, 17);
				this.cbMail.TabIndex = 8;
				this.cbMail.Text = "Mail";
				this.cbMail.CheckedChanged += new System.EventHandler(this.cbMail_CheckedChanged);
				// 
				// btPurchase
				// 
				this.btPurchase.Location = new System.Drawing.Point(296, 196);
				this.btPurchase.Name = "btPurchase";
				this.btPurchase.Size = new System.Drawing.Size(136, 24);
				this.btPurchase.TabIndex = 11;
				this.btPurchase.Text = "Purchase";
				this.btPurchase.Visible = false;
				this.btPurchase.Click += new System.EventHandler(this.btPurchase_Click);
				// 
				// btRegister
				// 
				this.btRegister.Location = new System.Drawing.Point(296, 130);
				this.btRegister.Name = "btRegister";
				this.btRegister.Size = new System.Drawing.Size(136, 24);
				this.btRegister.TabIndex = 9;
				this.btRegister.Text = "Register Free Trial";
				this.btRegister.Visible = false;
				this.btRegister.Click += new System.EventHandler(this.btRegister_Click);
				// 
				// lblTrialEnd
				// 
				this.lblTrialEnd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
					| System.Windows.Forms.AnchorStyles.Right)));
				this.lblTrialEnd.ForeColor = System.Drawing.Color.Red;
				this.lblTrialEnd.Location = new System.Drawing.Point(0, 31);
				this.lblTrialEnd.Name = "lblTrialEnd";
				this.lblTrialEnd.Size = new System.Drawing.Size(434, 32);
				this.lblTrialEnd.TabIndex = 0;
				this.lblTrialEnd.Text = "You have reached your maximum limit of {0} duplicate records. Please click the Pu" +
					"rchase button to continue using {1}.";
				this.lblTrialEnd.Visible = false;
				// 
				// btRegisterFullVersion
				// 
				this.btRegisterFullVersion.Location = new System.Drawing.Point(296, 163);
				this.btRegisterFullVersion.Name = "btRegisterFullVersion";
				this.btRegisterFullVersion.Size = new System.Drawing.Size(136, 24);
				this.btRegisterFullVersion.TabIndex = 10;
				this.btRegisterFullVersion.Text = "Enter License Key";
				this.btRegisterFullVersion.Visible = false;
				this.btRegisterFullVersion.Click += new System.EventHandler(this.btRegisterFullVersion_Click);
				// 
				// OptionsForm
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(434, 295);
				this.Controls.Add(this.btRegisterFullVersion);
				this.Controls.Add(this.lblTrialEnd);
				this.Controls.Add(this.btRegister);
				this.Controls.Add(this.btPurchase);
				this.Controls.Add(this.cbMail);
				this.Controls.Add(this.lblExample);
				this.Controls.Add(this.lblHeader);
				this.Controls.Add(this.btnExit);
				this.Controls.Add(this.contactsAll);
				this.Controls.Add(this.tasksAll);
				this.Controls.Add(this.appAll);
				this.Controls.Add(this.btDedupe);
				this.Controls.Add(this.gbContacts);
				this.Controls.Add(this.gbAppointments);
				this.Controls.Add(this.gbMail);
				this.Controls.Add(this.gbTasks);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
				this.MaximizeBox = false;
				this.Name = "OptionsForm";
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				this.Load += new System.EventHandler(this.OptionsForm_Load);
				this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OptionsForm_KeyPress);
				this.gbAppointments.ResumeLayout(false);
				this.gbAppointments.PerformLayout();
				this.gbContacts.ResumeLayout(false);
				this.gbContacts.PerformLayout();
				this.gbTasks.ResumeLayout(false);
				this.gbTasks.PerformLayout();
				this.gbMail.ResumeLayout(false);
				this.gbMail.PerformLayout();
				this.ResumeLayout(false);
				this.PerformLayout();

			}
		#endregion

		#region Events

		/// <summary>
		/// Also attached to several field checkboxes, so Enter or Escape pressed while one of those
		/// has focus is handled here as well.
		/// </summary>
		private void OptionsForm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			switch(Convert.ToInt32(e.KeyChar))
			{
				// Enter saves and closes without calling ValidateSettings. Escape closes without
				// saving.
				case (int)Keys.Enter:
					SaveAndClose();
					break;
				case (int)Keys.Escape:
					Close();
					break;
			}
		}
		#endregion

		/// <summary>
		/// Purchased and Trial enable the four master boxes and btDedupe. Trial_ended and every
		/// other status disable them. The states differ in which of the label and the Register,
		/// License Key and Purchase buttons are shown.
		/// </summary>
		void EnableControlsAccordingToLicense()
		{
			switch(KeyManager.AppKeyManager.status)
			{
				case KeyManager.LicenseStatus.Purchased:
				{
					lblTrialEnd.Visible = false;

					cbMail.Enabled = true;
					tasksAll.Enabled = true;
					appAll.Enabled = true;
					contactsAll.Enabled = true;

					btRegister.Visible = false;
					btRegisterFullVersion.Visible = false;
					btPurchase.Visible = false;
					btDedupe.Enabled = true;

				}break;
				case KeyManager.LicenseStatus.Trial:
				{
					lblTrialEnd.Visible = false;

					cbMail.Enabled = true;
					tasksAll.Enabled = true;
					appAll.Enabled = true;
					contactsAll.Enabled = true;

					btRegister.Visible = false;
					btRegisterFullVersion.Visible = true;
					btPurchase.Visible = true;
					btDedupe.Enabled = true;
				}break;
				case KeyManager.LicenseStatus.Trial_ended:
				{
					// Replaces {0} with 25 and {1} with the product name, and writes the result
					// back into the label text.
					lblTrialEnd.Text = string.Format(lblTrialEnd.Text, 25, Application.ProductName);
					lblTrialEnd.Visible = true;

					cbMail.Enabled = false;
					tasksAll.Enabled = false;
					appAll.Enabled = false;
					contactsAll.Enabled = false;

					btRegister.Visible = false;
					btRegisterFullVersion.Visible = true;
					btPurchase.Visible = true;
					btDedupe.Enabled = false;
				}break;
				// Covers Not_registered and any other status: nothing can be selected or run, and
				// all licence buttons are shown.
				default:
				{
					lblTrialEnd.Visible = false;

					cbMail.Enabled = false;
					tasksAll.Enabled = false;
					appAll.Enabled = false;
					contactsAll.Enabled = false;

					btRegister.Visible = true;
					btRegisterFullVersion.Visible = true;
					btPurchase.Visible = true;
					btDedupe.Enabled = false;
				}break;
			}
		}

		/// <summary>
		/// The key is checked and the controls gated before the options are read. An unregistered
		/// user sees the registration dialog first, and the gating runs again after it closes.
		/// </summary>
		private void OptionsForm_Load(object sender, System.EventArgs e)
		{
			Text = Application.ProductName;
			KeyManager.AppKeyManager.checkKey();
			EnableControlsAccordingToLicense();
			if(KeyManager.AppKeyManager.status == KeyManager.LicenseStatus.Not_registered)
			{
				RegistrationForm dlg = new RegistrationForm();
				dlg.ShowDialog();
				EnableControlsAccordingToLicense();
			}

			try
			{
				// If reading fails, the options are saved straight away so that a file exists on
				// the next start. Only an IOException from that save is caught here.
				ProgramOptions.ReadXml();
			}
			catch(Exception)
			{ 
				DuplicateRemover.MB.ShowError("Error reading programm options");	
				try
				{
					ProgramOptions.SaveXml();
				}
				catch(System.IO.IOException)
				{
					DuplicateRemover.MB.ShowError("Error saving programm options");
				}
			}
			
			// Also runs after a failed read, so the checkboxes then show whatever values
			// ProgramOptions currently returns.
			GetProperties();
		}

		/// <summary>
		/// Handler for the Enter key: stores the options, writes them to disk, then closes.
		/// </summary>
		private void SaveAndClose()
		{
			SetProperties();
			ProgramOptions.SaveXml();

			Close();
		}

		/// <summary>
		/// Writes each checkbox under the same key that GetProperties reads, so any key rename must
		/// be made in both methods. Initialize is called only after all values are set.
		/// </summary>
		private void SetProperties()
		{
			ProgramOptions.SetBoolProperty("AppAll", appAll.Checked);
			ProgramOptions.SetBoolProperty("AppStartDate", appStartDate.Checked);
			ProgramOptions.SetBoolProperty("AppEndDate", appEndDate.Checked);
			ProgramOptions.SetBoolProperty("AppSubject", appSubject.Checked);
			ProgramOptions.SetBoolProperty("AppLocation", appLocation.Checked);

			ProgramOptions.SetBoolProperty("ContactsAll", contactsAll.Checked);
			ProgramOptions.SetBoolProperty("ContactsName", contactsName.Checked);
			ProgramOptions.SetBoolProperty("ContactsBusinessPhone", contactsBusinessPhone.Checked);
			ProgramOptions.SetBoolProperty("ContactsMobilePhone", contactsMobilePhone.Checked);
			ProgramOptions.SetBoolProperty("ContactsCompany", contactsCompany.Checked);
			ProgramOptions.SetBoolProperty("ContactsEmail", contactsEmail.Checked);
			 
			ProgramOptions.SetBoolProperty("TasksAll", tasksAll.Checked);
			ProgramOptions.SetBoolProperty("TasksStartDate", tasksStartDate.Checked);
			ProgramOptions.SetBoolProperty("TasksDueDate", tasksDueDate.Checked);
			ProgramOptions.SetBoolProperty("TasksSubject", tasksSubject.Checked);

			ProgramOptions.SetBoolProperty("Mail", cbMail.Checked);
			ProgramOptions.SetBoolProperty("MailFrom", cbFrom.Checked);
			ProgramOptions.SetBoolProperty("MailTo", cbTo.Checked);
			ProgramOptions.SetBoolProperty("MailSubject", cbMailSubject.Checked);
			ProgramOptions.SetBoolProperty("MailSentOn", cbSentOn.Checked);
			ProgramOptions.SetBoolProperty("MailBody", cbBody.Checked);

			ProgramOptions.Initialize();
		}

		/// <summary>
		/// Checking the master box enables the group and checks every field in it. Unchecking
		/// disables the group and clears every field, and ValidateSettings skips groups whose
		/// master box is clear.
		/// </summary>
		private void appAll_CheckedChanged(object sender, System.EventArgs e)
		{
			if(appAll.Checked)
			{
				gbAppointments.Enabled = true;
				appStartDate.Checked = true;
				appEndDate.Checked = true;
				appSubject.Checked = true;
				appLocation.Checked = true;				
			}
			else
			{
				gbAppointments.Enabled = false;
				appStartDate.Checked = false;
				appEndDate.Checked = false;
				appSubject.Checked = false;
				appLocation.Checked = false;				
			}			
		}

		/// <summary>
		/// Same pattern as appAll_CheckedChanged, applied to the three task fields.
		/// </summary>
		private void tasksAll_CheckedChanged(object sender, System.EventArgs e)
		{
			if(tasksAll.Checked)
			{
				gbTasks.Enabled = true;
				tasksStartDate.Checked = true;
				tasksDueDate.Checked = true;
				tasksSubject.Checked = true;
			}
			else
			{
				gbTasks.Enabled = false;
				tasksStartDate.Checked = false;
				tasksDueDate.Checked = false;
				tasksSubject.Checked = false;
			}			
		}

		/// <summary>
		/// Same pattern as appAll_CheckedChanged, applied to the five contact fields.
		/// </summary>
		private void contactsAll_CheckedChanged(object sender, System.EventArgs e)
		{
			if(contactsAll.Checked)
			{
				gbContacts.Enabled = true;
				contactsName.Checked = true;
				contactsBusinessPhone.Checked = true;
				contactsMobilePhone.Checked = true;
				contactsCompany.Checked = true;
				contactsEmail.Checked = true;
			}
			else
			{
				gbContacts.Enabled = false;
				contactsName.Checked = false;
				contactsBusinessPhone.Checked = false;
				contactsMobilePhone.Checked = false;
				contactsCompany.Checked = false;
				contactsEmail.Checked = false;
			}	
		}

		/// <summary>
		/// Closes without storing the options, the same as Escape.
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Same pattern as appAll_CheckedChanged, applied to the five mail fields.
		/// </summary>
		private void cbMail_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbMail.Checked)
			{
				gbMail.Enabled = true;
				cbFrom.Checked = true;
				cbTo.Checked = true;
				cbMailSubject.Checked = true;
				cbSentOn.Checked = true;
				cbBody.Checked = true;
			}
			else
			{
				gbMail.Enabled = false;
				cbFrom.Checked = false;
				cbTo.Checked = false;
				cbMailSubject.Checked = false;
				cbSentOn.Checked = false;
				cbBody.Checked = false;
			}
		}

		/// <summary>
		/// After the modal registration dialog closes, the gating runs again so the controls follow
		/// any status change made in it.
		/// </summary>
		private void btRegister_Click(object sender, System.EventArgs e)
		{
			RegistrationForm dlg = new RegistrationForm();
			dlg.ShowDialog();
			EnableControlsAccordingToLicense();
		}

		/// <summary>
		/// Gating runs again after the purchase dialog closes.
		/// </summary>
		private void btPurchase_Click(object sender, System.EventArgs e)
		{
			PurchaseForm dlg = new PurchaseForm();
			dlg.ShowDialog();
			EnableControlsAccordingToLicense();
		}

		/// <summary>
		/// Gating runs again after the licence key dialog closes.
		/// </summary>
		private void btRegisterFullVersion_Click(object sender, System.EventArgs e)
		{
			RegisterFullVersionForm dlg = new RegisterFullVersionForm();
			dlg.ShowDialog();
			EnableControlsAccordingToLicense();
		}
	}
}

/*
 * Shows a fixed dialog that collects the licensee's name, optional company, email and a license
 * code. On load the fields are filled from the values held by KeyManager.AppKeyManager. The link
 * builds a purchase-page URL from the filled fields, opens it, and moves focus to the code box.
 * Save passes the raw texts to the static OnSaveLicenseKeyButtonClick, which trims and checks
 * them, then asks AppKeyManager to validate and store the key; it closes only the form it is
 * given.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DuplicateRemover
{
	public class PurchaseForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblRegistrationHEading;
		private System.Windows.Forms.Label lblRegistrationEnterCode;
		private System.Windows.Forms.TextBox txtRegistrationEnterCode;
		private System.Windows.Forms.Label lblRegistrationEnterCodeHeading;
		private System.Windows.Forms.Button btnRegistrationCodeSave;
		private System.Windows.Forms.Label lblRegistrationEmailAddress;
		private System.Windows.Forms.TextBox txtRegistrationEmailAddress;
		private System.Windows.Forms.Label lblRegistrationLastName;
		private System.Windows.Forms.TextBox txtRegistrationLastName;
		private System.Windows.Forms.Label lblRegistrationCompanyName;
		private System.Windows.Forms.TextBox txtRegistrationCompanyName;
		private System.Windows.Forms.Label lblRegistrationFirstName;
		private System.Windows.Forms.TextBox txtRegistrationFirstName;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.LinkLabel link1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PurchaseForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Icon = global::DuplicateRemover.Properties.Resources.app;

			// Stores the part of the label text selected by LinkArea as the first link's data; the
			// click handler builds its own URL and does not read it.
			link1.Links[0].LinkData = link1.Text.Substring(link1.LinkArea.Start, link1.LinkArea.Length);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblRegistrationHEading = new System.Windows.Forms.Label();
			this.lblRegistrationEnterCode = new System.Windows.Forms.Label();
			this.txtRegistrationEnterCode = new System.Windows.Forms.TextBox();
			this.lblRegistrationEnterCodeHeading = new System.Windows.Forms.Label();
			this.btnRegistrationCodeSave = new System.Windows.Forms.Button();
			this.lblRegistrationEmailAddress = new System.Windows.Forms.Label();
			this.txtRegistrationEmailAddress = new System.Windows.Forms.TextBox();
			this.lblRegistrationLastName = new System.Windows.Forms.Label();
			this.txtRegistrationLastName = new System.Windows.Forms.TextBox();
			this.lblRegistrationCompanyName = new System.Windows.Forms.Label();
			this.txtRegistrationCompanyName = new System.Windows.Forms.TextBox();
			this.lblRegistrationFirstName = new System.Windows.Forms.Label();
			this.txtRegistrationFirstName = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.link1 = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// lblRegistrationHEading
			// 
			this.lblRegistrationHEading.Location = new System.Drawing.Point(8, 8);
			this.lblRegistrationHEading.Name = "lblRegistrationHEading";
			this.lblRegistrationHEading.Size = new System.Drawing.Size(424, 34);
			this.lblRegistrationHEading.TabIndex = 13;
			this.lblRegistrationHEading.Text = "To purchase Anti-Dupe for Microsoft Outlook, please enter your registration info " +
				"and click on the link below:";
			// 
			// lblRegistrationEnterCode
			// 
			this.lblRegistrationEnterCode.Location = new System.Drawing.Point(16, 250);
			this.lblRegistrationEnterCode.Name = "lblRegistrationEnterCode";
			this.lblRegistrationEnterCode.Size = new System.Drawing.Size(136, 23);
			this.lblRegistrationEnterCode.TabIndex = 9;
			this.lblRegistrationEnterCode.Text = "License Code";
			// 
			// txtRegistrationEnterCode
			// 
			this.txtRegistrationEnterCode.Location = new System.Drawing.Point(160, 250);
			this.txtRegistrationEnterCode.Name = "txtRegistrationEnterCode";
			this.txtRegistrationEnterCode.Size = new System.Drawing.Size(272, 20);
			this.txtRegistrationEnterCode.TabIndex = 10;
			// 
			// lblRegistrationEnterCodeHeading
			// 
			this.lblRegistrationEnterCodeHeading.AutoSize = true;
			this.lblRegistrationEnterCodeHeading.Location = new System.Drawing.Point(8, 201);
			this.lblRegistrationEnterCodeHeading.Name = "lblRegistrationEnterCodeHeading";
			this.lblRegistrationEnterCodeHeading.Size = new System.Drawing.Size(361, 13);
			this.lblRegistrationEnterCodeHeading.TabIndex = 27;
			this.lblRegistrationEnterCodeHeading.Text = "After your purchase is complete, you will receive a permanent license code.";
			// 
			// btnRegistrationCodeSave
			// 
			this.btnRegistrationCodeSave.Location = new System.Drawing.Point(328, 282);
			this.btnRegistrationCodeSave.Name = "btnRegistrationCodeSave";
			this.btnRegistrationCodeSave.Size = new System.Drawing.Size(104, 23);
			this.btnRegistrationCodeSave.TabIndex = 11;
			this.btnRegistrationCodeSave.Text = "Save Code";
			this.btnRegistrationCodeSave.Click += new System.EventHandler(this.btnRegistrationCodeSave_Click);
			// 
			// lblRegistrationEmailAddress
			// 
			this.lblRegistrationEmailAddress.Location = new System.Drawing.Point(16, 140);
			this.lblRegistrationEmailAddress.Name = "lblRegistrationEmailAddress";
			this.lblRegistrationEmailAddress.Size = new System.Drawing.Size(136, 23);
			this.lblRegistrationEmailAddress.TabIndex = 6;
			this.lblRegistrationEmailAddress.Text = "Email Address";
			// 
			// txtRegistrationEmailAddress
			// 
			this.txtRegistrationEmailAddress.Location = new System.Drawing.Point(160, 140);
			this.txtRegistrationEmailAddress.Name = "txtRegistrationEmailAddress";
			this.txtRegistrationEmailAddress.Size = new System.Drawing.Size(272, 20);
			this.txtRegistrationEmailAddress.TabIndex = 7;
			// 
			// lblRegistrationLastName
			// 
			this.lblRegistrationLastName.Location = new System.Drawing.Point(16, 76);
			this.lblRegistrationLastName.Name = "lblRegistrationLastName";
			this.lblRegistrationLastName.Size = new System.Drawing.Size(136, 23);
			this.lblRegistrationLastName.TabIndex = 2;
			this.lblRegistrationLastName.Text = "Last Name";
			// 
			// txtRegistrationLastName
			// 
			this.txtRegistrationLastName.Location = new System.Drawing.Point(160, 76);
			this.txtRegistrationLastName.Name = "txtRegistrationLastName";
			this.txtRegistrationLastName.Size = new System.Drawing.Size(272, 20);
			this.txtRegistrationLastName.TabIndex = 3;
			// 
			// lblRegistrationCompanyName
			// 
			this.lblRegistrationCompanyName.Location = new System.Drawing.Point(16, 108);
			this.lblRegistrationCompanyName.Name = "lblRegistrationCompanyName";
			this.lblRegistrationCompanyName.Size = new System.Drawing.Size(136, 23);
			this.lblRegistrationCompanyName.TabIndex = 4;
			this.lblRegistrationCompanyName.Text = "Company Name (optional)";
			// 
			// txtRegistrationCompanyName
			// 
			this.txtRegistrationCompanyName.Location = new System.Drawing.Point(160, 108);
			this.txtRegistrationCompanyName.Name = "txtRegistrationCompanyName";
			this.txtRegistrationCompanyName.Size = new System.Drawing.Size(272, 20);
			this.txtRegistrationCompanyName.TabIndex = 5;
			// 
			// lblRegistrationFirstName
			// 
			this.lblRegistrationFirstName.Location = new System.Drawing.Point(16, 44);
			this.lblRegistrationFirstName.Name = "lblRegistrationFirstName";
			this.lblRegistrationFirstName.Size = new System.Drawing.Size(136, 23);
			this.lblRegistrationFirstName.TabIndex = 0;
			this.lblRegistrationFirstName.Text = "First Name";
			// 
			// txtRegistrationFirstName
			// 
			this.txtRegistrationFirstName.Location = new System.Drawing.Point(160, 44);
			this.txtRegistrationFirstName.Name = "txtRegistrationFirstName";
			this.txtRegistrationFirstName.Size = new System.Drawing.Size(272, 20);
			this.txtRegistrationFirstName.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(240, 282);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 215);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(416, 32);
			this.label1.TabIndex = 32;
			this.label1.Text = "Please enter this code below to activate Anti-Dupe for Microsoft Outlook to a fu" +
				"ll version and click Save Code.";
			// 
			// link1
			// 
			this.link1.AutoEllipsis = true;
			this.link1.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.link1.Location = new System.Drawing.Point(15, 172);
			this.link1.Name = "link1";
			this.link1.Size = new System.Drawing.Size(416, 19);
			this.link1.TabIndex = 8;
			this.link1.TabStop = true;
			this.link1.Text = "Click here to go to purchase order page";
			this.link1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.link1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.link1_LinkClicked);
			// 
			// PurchaseForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(440, 315);
			this.ControlBox = false;
			this.Controls.Add(this.link1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblRegistrationEnterCode);
			this.Controls.Add(this.txtRegistrationEnterCode);
			this.Controls.Add(this.txtRegistrationEmailAddress);
			this.Controls.Add(this.txtRegistrationLastName);
			this.Controls.Add(this.txtRegistrationCompanyName);
			this.Controls.Add(this.txtRegistrationFirstName);
			this.Controls.Add(this.lblRegistrationEnterCodeHeading);
			this.Controls.Add(this.btnRegistrationCodeSave);
			this.Controls.Add(this.lblRegistrationEmailAddress);
			this.Controls.Add(this.lblRegistrationLastName);
			this.Controls.Add(this.lblRegistrationCompanyName);
			this.Controls.Add(this.lblRegistrationFirstName);
			this.Controls.Add(this.lblRegistrationHEading);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "PurchaseForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Anti-Dupe for Microsoft Outlook";
			this.Load += new System.EventHandler(this.PurchaseForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult already ends a modal showing; Close also covers a modeless
			// one.
			Close();
		}

		public static void OnSaveLicenseKeyButtonClick(Form form, string code, string firstName, string lastName, string company, string email)
		{
			// The code is checked before the names, so an empty code is reported first, and a code
			// of only spaces counts as empty.
			code = code.Trim();
			if (code == "")
			{
				global::DuplicateRemover.DuplicateRemover.MB.ShowError("License code is empty");
				return;
			}

			firstName	= firstName.Trim();
			lastName	= lastName.Trim();
			company		= company.Trim();
			email		= email.Trim();
			// The company is trimmed but may stay empty.
			if (firstName == "" || lastName == "" || email == "")
			{
				global::DuplicateRemover.DuplicateRemover.MB.ShowError("First name, last name and e-mail address are required.\nPlease enter the same Licensee info that you entered when purchased the program on RegNow site.\nIf you have not purchased the program yet, please click the link to go to purchase order page.");
				return;
			}

			try
			{
				// Any exception thrown while validating or saving lands in the catch below and
				// shows the same message, whatever its cause.
				if (KeyManager.AppKeyManager.ValidateAndSaveFullKey(code, firstName, lastName, company, email))
				{
					global::DuplicateRemover.DuplicateRemover.MB.ShowInfo("Your copy of Anti-Dupe for Microsoft Outlook is now licensed as a full version.");
					form.Close();
				}
				else
				{
					// A rejected key leaves this form open so the entries can be corrected.
					InvalidLicenseDlg dlg = new InvalidLicenseDlg();
					dlg.ShowDialog();
				}
			}
			catch
			{
				global::DuplicateRemover.DuplicateRemover.MB.ShowError("Unable to create registry entry");
			}
		}


		private void btnRegistrationCodeSave_Click(object sender, System.EventArgs e)
		{
			OnSaveLicenseKeyButtonClick(this, txtRegistrationEnterCode.Text, txtRegistrationFirstName.Text, txtRegistrationLastName.Text, txtRegistrationCompanyName.Text, txtRegistrationEmailAddress.Text);
		}

		private void PurchaseForm_Load(object sender, System.EventArgs e)
		{
			// Prefills from AppKeyManager's stored licensee, so a returning user need not retype.
			txtRegistrationFirstName.Text = KeyManager.AppKeyManager.firstName;
			txtRegistrationLastName.Text = KeyManager.AppKeyManager.lastName;
			txtRegistrationCompanyName.Text = KeyManager.AppKeyManager.company;
			txtRegistrationEmailAddress.Text = KeyManager.AppKeyManager.email;
		}

		private void link1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string urlToPurchaseOrderPage = "https://www.regnow.com/softsell/nph-softsell.cgi?item=REGNOW_ITEM_ID&quickbuy=1&ss_short_order=true";

			// The check uses the untrimmed text, so a field of only spaces is still appended, as
			// plus signs.
			if (!string.IsNullOrEmpty(txtRegistrationFirstName.Text))
				urlToPurchaseOrderPage += "&fname=" + prepareRegNowParam(txtRegistrationFirstName.Text);
			if (!string.IsNullOrEmpty(txtRegistrationLastName.Text))
				urlToPurchaseOrderPage += "&lname=" + prepareRegNowParam(txtRegistrationLastName.Text);
			if (!string.IsNullOrEmpty(txtRegistrationCompanyName.Text))
				urlToPurchaseOrderPage += "&company=" + prepareRegNowParam(txtRegistrationCompanyName.Text);
			if (!string.IsNullOrEmpty(txtRegistrationEmailAddress.Text))
				urlToPurchaseOrderPage += "&email=" + prepareRegNowParam(txtRegistrationEmailAddress.Text);

			System.Diagnostics.Process.Start(urlToPurchaseOrderPage);
			txtRegistrationEnterCode.Focus();
		}

		private string prepareRegNowParam(string param)
		{
			// A value with any listed character is dropped whole: "A&B" gives "&company=" with
			// nothing after it. Otherwise only spaces change, "Ann Lee" becoming "Ann+Lee".
			if (param.IndexOfAny(new char[]{'\"', '&', '#', '<', '>', '+'}) != -1) return "";
			return param.Replace(' ', '+');
		}
	}
}

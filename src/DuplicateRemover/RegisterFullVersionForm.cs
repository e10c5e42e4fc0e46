/*
 * Dialog that collects the licensee's first and last name, optional company, email address and
 * license code. Save Code passes the dialog itself and all five texts to
 * PurchaseForm.OnSaveLicenseKeyButtonClick, and that method does the checking and saving. On load,
 * the name, company and email boxes are filled from KeyManager.AppKeyManager, but the code box
 * never is. ControlBox is off, so the Cancel button is the dialog's own way to close.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DuplicateRemover
{
	/// <summary>
	/// Dialog that takes the licensee details and the license code received after purchase, and
	/// validates and saves the code.
	/// </summary>
	public class RegisterFullVersionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblRegistrationHEading;
		private System.Windows.Forms.Label lblRegistrationEnterCode;
		private System.Windows.Forms.TextBox txtRegistrationEnterCode;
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
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RegisterFullVersionForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The icon comes from the app resource after InitializeComponent, because the designer
			// code sets none.
			this.Icon = global::DuplicateRemover.Properties.Resources.app;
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
			this.SuspendLayout();
			// 
			// lblRegistrationHEading
			// 
			this.lblRegistrationHEading.Location = new System.Drawing.Point(8, 8);
			this.lblRegistrationHEading.Name = "lblRegistrationHEading";
			this.lblRegistrationHEading.Size = new System.Drawing.Size(424, 34);
			this.lblRegistrationHEading.TabIndex = 11;
			this.lblRegistrationHEading.Text = "Please enter the licensee info that you entered when you purchased the program, " +
				"and the license code that you received, then click Save Code.";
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
			// lblRegistrationEnterCode
			// 
			this.lblRegistrationEnterCode.Location = new System.Drawing.Point(16, 172);
			this.lblRegistrationEnterCode.Name = "lblRegistrationEnterCode";
			this.lblRegistrationEnterCode.Size = new System.Drawing.Size(136, 23);
			this.lblRegistrationEnterCode.TabIndex = 8;
			this.lblRegistrationEnterCode.Text = "License Code";
			// 
			// txtRegistrationEnterCode
			// 
			this.txtRegistrationEnterCode.Location = new System.Drawing.Point(160, 172);
			this.txtRegistrationEnterCode.Name = "txtRegistrationEnterCode";
			this.txtRegistrationEnterCode.Size = new System.Drawing.Size(272, 20);
			this.txtRegistrationEnterCode.TabIndex = 9;
			// 
			// btnRegistrationCodeSave
			// 
			this.btnRegistrationCodeSave.Location = new System.Drawing.Point(328, 204);
			this.btnRegistrationCodeSave.Name = "btnRegistrationCodeSave";
			this.btnRegistrationCodeSave.Size = new System.Drawing.Size(104, 23);
			this.btnRegistrationCodeSave.TabIndex = 10;
			this.btnRegistrationCodeSave.Text = "Save Code";
			this.btnRegistrationCodeSave.Click += new System.EventHandler(this.btnRegistrationCodeSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(240, 204);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// RegisterFullVersionForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(440, 237);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblRegistrationEnterCode);
			this.Controls.Add(this.txtRegistrationEnterCode);
			this.Controls.Add(this.txtRegistrationEmailAddress);
			this.Controls.Add(this.txtRegistrationLastName);
			this.Controls.Add(this.txtRegistrationCompanyName);
			this.Controls.Add(this.txtRegistrationFirstName);
			this.Controls.Add(this.btnRegistrationCodeSave);
			this.Controls.Add(this.lblRegistrationEmailAddress);
			this.Controls.Add(this.lblRegistrationLastName);
			this.Controls.Add(this.lblRegistrationCompanyName);
			this.Controls.Add(this.lblRegistrationFirstName);
			this.Controls.Add(this.lblRegistrationHEading);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "RegisterFullVersionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Enter License Key";
			this.Load += new System.EventHandler(this.RegisterFullVersionForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Close is called as well as the button's DialogResult.Cancel, so the click also ends the
		/// form when it is not shown modally.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnRegistrationCodeSave_Click(object sender, System.EventArgs e)
		{
			// Arguments go in the order code, first name, last name, company, email, the same
			// order LicenceTests uses when it calls this method directly.
			PurchaseForm.OnSaveLicenseKeyButtonClick(this, txtRegistrationEnterCode.Text, txtRegistrationFirstName.Text, txtRegistrationLastName.Text, txtRegistrationCompanyName.Text, txtRegistrationEmailAddress.Text);
		}

		private void RegisterFullVersionForm_Load(object sender, System.EventArgs e)
		{
			// Fills the fields from the key manager so earlier details need not be typed again.
			txtRegistrationFirstName.Text = KeyManager.AppKeyManager.firstName;
			// Nothing is checked first. A null value from the key manager just leaves the box
			// empty, because a TextBox shows null text as empty.
			txtRegistrationLastName.Text = KeyManager.AppKeyManager.lastName;
			txtRegistrationCompanyName.Text = KeyManager.AppKeyManager.company;
			txtRegistrationEmailAddress.Text = KeyManager.AppKeyManager.email;
		}
	}
}

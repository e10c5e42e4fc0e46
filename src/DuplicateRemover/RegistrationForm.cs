/*
 * Collects a user's details to request a trial registration code, then accepts that code. Load
 * fills the fields from KeyManager.AppKeyManager's stored values and shows the already-registered
 * hint when a first name is stored. Submit checks the required fields, calls RegisterTrial and
 * turns the numeric result into a message. Save Code checks the code and the same fields, passes
 * them all to ValidateAndSaveTrialKey, and closes the form only when that call returns true. The
 * form keeps no state of its own apart from its controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
namespace DuplicateRemover
{
	public class RegistrationForm : System.Windows.Forms.Form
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
		private System.Windows.Forms.Button btnRegistrationSubmit;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lbAlreadyHave;

		/// <summary>
		/// No code here assigns it, so Dispose skips it while it is null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RegistrationForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			this.Icon = global::DuplicateRemover.Properties.Resources.app;
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationForm));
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
			this.btnRegistrationSubmit = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lbAlreadyHave = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblRegistrationHEading
			// 
			this.lblRegistrationHEading.Location = new System.Drawing.Point(5, 8);
			this.lblRegistrationHEading.Name = "lblRegistrationHEading";
			this.lblRegistrationHEading.Size = new System.Drawing.Size(427, 69);
			this.lblRegistrationHEading.TabIndex = 13;
			this.lblRegistrationHEading.Text = resources.GetString("lblRegistrationHEading.Text");
			// 
			// lblRegistrationEnterCode
			// 
			this.lblRegistrationEnterCode.Location = new System.Drawing.Point(16, 329);
			this.lblRegistrationEnterCode.Name = "lblRegistrationEnterCode";
			this.lblRegistrationEnterCode.Size = new System.Drawing.Size(136, 23);
			this.lblRegistrationEnterCode.TabIndex = 9;
			this.lblRegistrationEnterCode.Text = "Registration Code";
			// 
			// txtRegistrationEnterCode
			// 
			this.txtRegistrationEnterCode.Location = new System.Drawing.Point(160, 329);
			this.txtRegistrationEnterCode.Name = "txtRegistrationEnterCode";
			this.txtRegistrationEnterCode.Size = new System.Drawing.Size(272, 20);
			this.txtRegistrationEnterCode.TabIndex = 10;
			// 
			// lblRegistrationEnterCodeHeading
			// 
			this.lblRegistrationEnterCodeHeading.Location = new System.Drawing.Point(8, 260);
			this.lblRegistrationEnterCodeHeading.Name = "lblRegistrationEnterCodeHeading";
			this.lblRegistrationEnterCodeHeading.Size = new System.Drawing.Size(424, 69);
			this.lblRegistrationEnterCodeHeading.TabIndex = 27;
			this.lblRegistrationEnterCodeHeading.Text = resources.GetString("lblRegistrationEnterCodeHeading.Text");
			// 
			// btnRegistrationCodeSave
			// 
			this.btnRegistrationCodeSave.Location = new System.Drawing.Point(328, 356);
			this.btnRegistrationCodeSave.Name = "btnRegistrationCodeSave";
			this.btnRegistrationCodeSave.Size = new System.Drawing.Size(104, 23);
			this.btnRegistrationCodeSave.TabIndex = 11;
			this.btnRegistrationCodeSave.Text = "Save Code";
			this.btnRegistrationCodeSave.Click += new System.EventHandler(this.btnRegistrationCodeSave_Click);
			// 
			// lblRegistrationEmailAddress
			// 
			this.lblRegistrationEmailAddress.Location = new System.Drawing.Point(16, 176);
			this.lblRegistrationEmailAddress.Name = "lblRegistrationEmailAddress";
			this.lblRegistrationEmailAddress.Size = new System.Drawing.Size(136, 23);
			this.lblRegistrationEmailAddress.TabIndex = 6;
			this.lblRegistrationEmailAddress.Text = "Email Address";
			// 
			// txtRegistrationEmailAddress
			// 
			this.txtRegistrationEmailAddress.Location = new System.Drawing.Point(160, 176);
			this.txtRegistrationEmailAddress.Name = "txtRegistrationEmailAddress";
			this.txtRegistrationEmailAddress.Size = new System.Drawing.Size(272, 20);
			this.txtRegistrationEmailAddress.TabIndex = 7;
			// 
			// lblRegistrationLastName
			// 
			this.lblRegistrationLastName.Location = new System.Drawing.Point(16, 112);
			this.lblRegistrationLastName.Name = "lblRegistrationLastName";
			this.lblRegistrationLastName.Size = new System.Drawing.Size(136, 23);
			this.lblRegistrationLastName.TabIndex = 2;
			this.lblRegistrationLastName.Text = "Last Name";
			// 
			// txtRegistrationLastName
			// 
			this.txtRegistrationLastName.Location = new System.Drawing.Point(160, 112);
			this.txtRegistrationLastName.Name = "txtRegistrationLastName";
			this.txtRegistrationLastName.Size = new System.Drawing.Size(272, 20);
			this.txtRegistrationLastName.TabIndex = 3;
			// 
			// lblRegistrationCompanyName
			// 
			this.lblRegistrationCompanyName.Location = new System.Drawing.Point(16, 144);
			this.lblRegistrationCompanyName.Name = "lblRegistrationCompanyName";
			this.lblRegistrationCompanyName.Size = new System.Drawing.Size(136, 23);
			this.lblRegistrationCompanyName.TabIndex = 4;
			this.lblRegistrationCompanyName.Text = "Company Name (optional)";
			// 
			// txtRegistrationCompanyName
			// 
			this.txtRegistrationCompanyName.Location = new System.Drawing.Point(160, 144);
			this.txtRegistrationCompanyName.Name = "txtRegistrationCompanyName";
			this.txtRegistrationCompanyName.Size = new System.Drawing.Size(272, 20);
			this.txtRegistrationCompanyName.TabIndex = 5;
			// 
			// lblRegistrationFirstName
			// 
			this.lblRegistrationFirstName.Location = new System.Drawing.Point(16, 80);
			this.lblRegistrationFirstName.Name = "lblRegistrationFirstName";
			this.lblRegistrationFirstName.Size = new System.Drawing.Size(136, 23);
			this.lblRegistrationFirstName.TabIndex = 0;
			this.lblRegistrationFirstName.Text = "First Name";
			// 
			// txtRegistrationFirstName
			// 
			this.txtRegistrationFirstName.Location = new System.Drawing.Point(160, 80);
			this.txtRegistrationFirstName.Name = "txtRegistrationFirstName";
			this.txtRegistrationFirstName.Size = new System.Drawing.Size(272, 20);
			this.txtRegistrationFirstName.TabIndex = 1;
			// 
			// btnRegistrationSubmit
			// 
			this.btnRegistrationSubmit.Location = new System.Drawing.Point(328, 219);
			this.btnRegistrationSubmit.Name = "btnRegistrationSubmit";
			this.btnRegistrationSubmit.Size = new System.Drawing.Size(104, 23);
			this.btnRegistrationSubmit.TabIndex = 8;
			this.btnRegistrationSubmit.Text = "Submit";
			this.btnRegistrationSubmit.Click += new System.EventHandler(this.btnRegistrationSubmit_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(240, 356);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lbAlreadyHave
			// 
			this.lbAlreadyHave.ForeColor = System.Drawing.Color.Blue;
			this.lbAlreadyHave.Location = new System.Drawing.Point(8, 202);
			this.lbAlreadyHave.Name = "lbAlreadyHave";
			this.lbAlreadyHave.Size = new System.Drawing.Size(312, 57);
			this.lbAlreadyHave.TabIndex = 32;
			this.lbAlreadyHave.Text = resources.GetString("lbAlreadyHave.Text");
			this.lbAlreadyHave.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbAlreadyHave.Visible = false;
			// 
			// RegistrationForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(440, 387);
			this.ControlBox = false;
			this.Controls.Add(this.lbAlreadyHave);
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
			this.Controls.Add(this.btnRegistrationSubmit);
			this.Controls.Add(this.lblRegistrationHEading);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "RegistrationForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Anti-Dupe for Microsoft Outlook";
			this.Load += new System.EventHandler(this.RegistrationForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The button's DialogResult is also Cancel, so a modal caller sees Cancel.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		

		private void btnRegistrationSubmit_Click(object sender, System.EventArgs e)
		{
			// Fields are trimmed, so an entry of only spaces counts as empty; only company may
			// stay blank.
			string firstName	= txtRegistrationFirstName.Text.Trim();
			string lastName		= txtRegistrationLastName.Text.Trim();
			string company	= txtRegistrationCompanyName.Text.Trim();
			string email		= txtRegistrationEmailAddress.Text.Trim();
			// Missing fields stop the method before RegisterTrial is called.
			if(firstName == "" || lastName == "" || email =="")
			{
				DuplicateRemover.MB.ShowError("First name, last name and e-mail address are required");
				return;
			}

			// perform server registration with given details
			btnRegistrationSubmit.Enabled = false;
			Cursor.Current = Cursors.WaitCursor;
			int res = KeyManager.AppKeyManager.RegisterTrial(firstName,lastName,company,email);
			Cursor.Current = Cursors.Default;
			btnRegistrationSubmit.Enabled = true;
			string messageText = string.Empty;
			// Case labels need KeyManager.Result members to be constants matching the int result.
			// An unlisted code, for example 7, gives "Unknown error occured. ErrorNumber is 7".
			switch (res)
			{
					// registration OK
				case KeyManager.Result.Success:
					messageText = "Your registration is successful, please check your e-mail for registration code.";
					break;
					//web exception
				case KeyManager.Result.NoInternetConnection:
					messageText = "Anti-Dupe can't connect to registration web service.\nPlease check your internet connection and try again.";
					break;
					// error occured while sending e-mail
				case KeyManager.Result.EmailError:
					messageText = "Error occurred while sending e-mail.\nPlease make sure your e-mail address is correct";
					break;
					// client validation of e-mail failed
				case KeyManager.Result.InvalidEmail:
					messageText = "E-mail address is invalid";
					break;
				default:
					messageText = "Unknown error occured. ErrorNumber is " + res.ToString();
					break;
			}
			// Only Success is shown as information; every other code is shown as an error.
			if(res == KeyManager.Result.Success)
				DuplicateRemover.MB.ShowInfo(messageText);
			else
				DuplicateRemover.MB.ShowError(messageText);
		}

		/// <summary>
		/// The code is checked before the personal fields, and all of them are passed together for
		/// validation.
		/// </summary>
		private void btnRegistrationCodeSave_Click(object sender, System.EventArgs e)
		{
			string registrationCode	= this.txtRegistrationEnterCode.Text.Trim();
			if(registrationCode == "")
			{
				DuplicateRemover.MB.ShowError("Registration code is empty");
				return;
			}
			// get other required entered values
			string firstName	= txtRegistrationFirstName.Text.Trim();
			string lastName		= txtRegistrationLastName.Text.Trim();
			string company	= txtRegistrationCompanyName.Text.Trim();
			string email		= txtRegistrationEmailAddress.Text.Trim();
			if(firstName == "" || lastName == "" || email =="")
			{
				// This message explains that the fields must match the details given at setup
				// registration.
				DuplicateRemover.MB.ShowError("First name, last name and e-mail address are required.\n"+
				" - If you registered during install they must be same as you entered during setup registration, " +
				"if they absent please enter them manually.\n" +
				" - If you haven't registered during setup please submit your information first, to get registration key");
				return;
			}
			try
			{
				// True shows a confirmation and closes the form; false shows an error and leaves
				// the form open for another try.
				if(KeyManager.AppKeyManager.ValidateAndSaveTrialKey(registrationCode,firstName,lastName,company,email))
				{
					DuplicateRemover.MB.ShowInfo("Your registration code was properly entered.");
					Close();
				}
				else
				{
					DuplicateRemover.MB.ShowError("Registration code is invalid");
					return;
				}
			}
			catch
			{
				// Any exception from validating, saving or the confirmation box is reported with
				// this one message.
				DuplicateRemover.MB.ShowError("Unable to create registry entry");
			}
		}

		private void RegistrationForm_Load(object sender, System.EventArgs e)
		{
			// Stored values fill the boxes; a null value leaves its box empty.
			txtRegistrationFirstName.Text = KeyManager.AppKeyManager.firstName;
			txtRegistrationLastName.Text  = KeyManager.AppKeyManager.lastName;
			txtRegistrationCompanyName.Text  = KeyManager.AppKeyManager.company;
			txtRegistrationEmailAddress.Text  = KeyManager.AppKeyManager.email;
			// The hint appears whenever a first name is stored, even an empty one.
			if(KeyManager.AppKeyManager.firstName != null)
				this.lbAlreadyHave.Visible = true;
		}
	}
}

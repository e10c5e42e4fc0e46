/*
 * Tests licensing. The constructor calls Forms.Unregister so every test starts unlicensed. The
 * tests check that the main window opens behind a registration form with its saved options shown
 * and removal disabled. They check that made-up license and trial codes are refused and that the
 * program's registry key is not written. They check that trial registration tests the email
 * address before contacting a server and maps each server outcome to a Result. They also check
 * that a trial ends at 25 records.
 */
using System.Configuration;
using System.Net;
using System.Windows.Forms;
using KeyManager;
using LicenseServer;
using Microsoft.Win32;
using Xunit;

namespace DuplicateRemover.Tests
{
	public class LicenceTests
	{
		const string FirstName = "Ann", LastName = "Lee", Email = "ann@example.com";

		public LicenceTests()
		{
			Forms.Unregister();
		}

		[Fact]
		public void MainWindowOpensBehindTheRegistrationDialogWithItsSavedOptionsAndRemovalDisabled()
		{
			Outlook.Utility.ProgramOptions.SetBoolProperty("AppAll", true);
			Outlook.Utility.ProgramOptions.SetBoolProperty("Mail", true);
			Outlook.Utility.ProgramOptions.SaveXml();
			Outlook.Utility.ProgramOptions.SetBoolProperty("AppAll", false);
			Outlook.Utility.ProgramOptions.SetBoolProperty("Mail", false);

			using (OptionsForm form = new OptionsForm())
			{
				// Only a RegistrationForm opens. The boxes show the saved true values, not the
				// false set in memory afterwards, so the form loads its options from the file.
				Assert.Equal(new[] { "RegistrationForm" }, Forms.CloseFormsOpenedDuring(form.Show, form));
				Assert.True(((CheckBox)form.Controls["appAll"]).Checked);
				Assert.True(((CheckBox)form.Controls["cbMail"]).Checked);
				Assert.False(form.Controls["appAll"].Enabled);
				Assert.False(form.Controls["btDedupe"].Enabled);
			}
		}

		[Fact]
		public void MadeUpLicenseCodeOpensInvalidLicenseDlgAndStoresNothing()
		{
			using (Form purchase = new Form())
			{
				// A plain Form is passed as the calling dialog. Only InvalidLicenseDlg opens, and
				// status and registry stay as Unregister left them.
				Assert.Equal(new[] { "InvalidLicenseDlg" }, Forms.CloseFormsOpenedDuring(
					() => PurchaseForm.OnSaveLicenseKeyButtonClick(purchase, "0123456789ABCDEF0123456789ABCDEF", FirstName, LastName, "", Email), null));
			}
			Assert.Equal(LicenseStatus.Not_registered, AppKeyManager.status);
			Assert.Null(Registry.CurrentUser.OpenSubKey(Forms.ProgramKey));
		}

		[Fact]
		public void MadeUpTrialCodeIsRefusedAndNothingIsStored()
		{
			Assert.False(AppKeyManager.ValidateAndSaveTrialKey("0123456789ABCDEF0123456789ABCDEF", FirstName, LastName, "", Email));
			Assert.Equal(LicenseStatus.Not_registered, AppKeyManager.status);
			Assert.Null(AppKeyManager.firstName);
			Assert.Null(Registry.CurrentUser.OpenSubKey(Forms.ProgramKey));
		}

		/// <summary>
		/// Under Mono the settings are read from the entry assembly's config, and a test host has
		/// none: the program's app.config, which is this assembly's config, is applied by hand.
		/// </summary>
		static void ApplyTheProgramsSettings()
		{
			ClientSettingsSection section = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/DuplicateRemover.Properties.Settings");
			ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(OptionsForm).Assembly.GetType("DuplicateRemover.Properties.Settings").GetProperty("Default").GetValue(null);
			// Each setting's serialized text is copied by name into the program's
			// Settings.Default, overwriting what the test host loaded.
			foreach (SettingElement setting in section.Settings)
				settings[setting.Name] = setting.Value.ValueXml.InnerText;
		}

		[Fact]
		public void RegisterTrialChecksTheAddressThenReportsTheServersAnswer()
		{
			ApplyTheProgramsSettings();
			// Nothing listens yet, so only the address check can give InvalidEmail.
			Assert.Equal(Result.InvalidEmail, AppKeyManager.RegisterTrial(FirstName, LastName, "", "ann.example.com"));
			// An address whose domain has no dot also fails the address check.
			Assert.Equal(Result.InvalidEmail, AppKeyManager.RegisterTrial(FirstName, LastName, "", "ann.lee@example"));

			HttpListener server = RegistrationServiceStub.Start(RegistrationServiceStub.DefaultPrefix);
			try
			{
				// While the stub is listening, its answer is reported as Result.Error.
				Assert.Equal(Result.Error, AppKeyManager.RegisterTrial(FirstName, LastName, "", Email));
			}
			finally
			{
				server.Close();
			}
			// After Close nothing answers, which RegisterTrial reports as NoInternetConnection,
			// and no run has written the program key.
			Assert.Equal(Result.NoInternetConnection, AppKeyManager.RegisterTrial(FirstName, LastName, "", Email));
			Assert.Null(Registry.CurrentUser.OpenSubKey(Forms.ProgramKey));
		}

		[Fact]
		public void TrialEndsWhenItsRecordCountReachesTwentyFive()
		{
			// Behind the check: the test sets the status itself.
			AppKeyManager.status = LicenseStatus.Trial;
			// Records add up across calls: 24 leaves the trial running, and one more brings the
			// total to 25, which ends it.
			AppKeyManager.updateTrialRecords(24);
			Assert.Equal(LicenseStatus.Trial, AppKeyManager.status);
			AppKeyManager.updateTrialRecords(1);
			Assert.Equal(LicenseStatus.Trial_ended, AppKeyManager.status);
		}
	}
}

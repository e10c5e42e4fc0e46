using System;
using System.Net;
using Microsoft.Win32;

namespace KeyManager
{
	/// <summary>
	/// The licence state of this copy: the licensee details, keys and trial record count kept under
	/// the program's key in the current user's registry, checked against KeyManager's keys.
	/// </summary>
	public static class AppKeyManager
	{
		private const string RegistryKeyName = @"Software\DuplicateRemover";
		private const int TrialRecordsLimit = 25;

		public static LicenseStatus status = LicenseStatus.Not_registered;
		public static string firstName;
		public static string lastName;
		public static string company;
		public static string email;

		/// <summary>
		/// Reads the stored details into the fields and sets status from the stored keys: a full
		/// key wins over a trial key, and a trial ends once its record count reaches the limit.
		/// </summary>
		public static void checkKey()
		{
			status = LicenseStatus.Not_registered;
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyName))
			{
				if (key == null)
					return;
				firstName = (string)key.GetValue("FirstName");
				lastName = (string)key.GetValue("LastName");
				company = (string)key.GetValue("Company");
				email = (string)key.GetValue("Email");
				if (firstName == null || lastName == null || email == null)
					return;

				if (Equals(key.GetValue("FullKey"), KeyManager.genFullKey(firstName, lastName, company, email)))
					status = LicenseStatus.Purchased;
				else if (Equals(key.GetValue("TrialKey"), KeyManager.genTrialKey(firstName, lastName, company, email)))
					status = (int)key.GetValue("TrialRecords", 0) >= TrialRecordsLimit ? LicenseStatus.Trial_ended : LicenseStatus.Trial;
			}
		}

		public static bool ValidateAndSaveTrialKey(string code, string firstName, string lastName, string company, string email)
		{
			return ValidateAndSave("TrialKey", code, KeyManager.genTrialKey(firstName, lastName, company, email), firstName, lastName, company, email);
		}

		public static bool ValidateAndSaveFullKey(string code, string firstName, string lastName, string company, string email)
		{
			return ValidateAndSave("FullKey", code, KeyManager.genFullKey(firstName, lastName, company, email), firstName, lastName, company, email);
		}

		/// <summary>
		/// Adds count to the stored trial record count; the trial ends when it reaches the limit.
		/// </summary>
		public static void updateTrialRecords(int count)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyName))
			{
				int records = (int)key.GetValue("TrialRecords", 0) + count;
				key.SetValue("TrialRecords", records);
				if (records >= TrialRecordsLimit)
					status = LicenseStatus.Trial_ended;
			}
		}

		/// <summary>
		/// Sends the details to the registration web service, which e-mails the trial code. On
		/// success the details are stored, so the forms fill them in.
		/// </summary>
		public static int RegisterTrial(string firstName, string lastName, string company, string email)
		{
			int at = email.IndexOf('@');
			if (at < 0 || email.IndexOf('.', at) < 0)
				return Result.InvalidEmail;

			int result;
			try
			{
				using (global::DuplicateRemover.RegistrationService.RegistratorService service = new global::DuplicateRemover.RegistrationService.RegistratorService())
				{
					result = service.RegisterUser(firstName, lastName, company, email);
				}
			}
			catch (WebException)
			{
				return Result.NoInternetConnection;
			}
			catch (Exception)
			{
				return Result.WebServiceException;
			}

			if (result == Result.Success)
			{
				SaveDetails(null, null, firstName, lastName, company, email);
			}
			return result;
		}

		/// <summary>
		/// A code that is not the expected key stores nothing.
		/// </summary>
		private static bool ValidateAndSave(string keyName, string code, string expected, string firstName, string lastName, string company, string email)
		{
			if (code != expected)
				return false;
			SaveDetails(keyName, code, firstName, lastName, company, email);
			return true;
		}

		/// <summary>
		/// Stores the details, and the key under keyName unless it is null, then reads them back.
		/// </summary>
		private static void SaveDetails(string keyName, string code, string firstName, string lastName, string company, string email)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyName))
			{
				key.SetValue("FirstName", firstName);
				key.SetValue("LastName", lastName);
				key.SetValue("Company", company);
				key.SetValue("Email", email);
				if (keyName != null)
					key.SetValue(keyName, code);
			}
			checkKey();
		}
	}
}

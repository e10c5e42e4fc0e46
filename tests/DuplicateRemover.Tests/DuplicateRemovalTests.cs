/*
 * Tests duplicate removal against a store kept in a temporary XML file whose path is put in
 * OUTLOOK_STORE. The constructor writes the fixture folder, fixes which fields are compared and
 * calls ProgramOptions.Initialize. Dispose clears the variable and deletes the file, and xUnit
 * builds a new instance for each test, so every test starts on a fresh store. Results are read
 * back by listing the ids still in the file. Further tests cover saving and reading the options
 * file, the refusal of a too-weak mail comparison, and the folder dialog's need for Outlook.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Microsoft.Office.Interop.Outlook;
using Outlook.Utility;
using Xunit;

namespace DuplicateRemover.Tests
{
	public class DuplicateRemovalTests : IDisposable
	{
		// Each item's id is no Outlook property: it only names the item here.
		const string Folder = @"<store><folder name='Mixed'>
			<ContactItem id='c1' FullName='Ann Lee' Email1Address='ann@example.com' BusinessTelephoneNumber='1' />
			<ContactItem id='c2' FullName='Ann Lee' Email1Address='ann@example.com' BusinessTelephoneNumber='2' />
			<ContactItem id='c3' FullName='Ann Lee' Email1Address='ann@example.org' BusinessTelephoneNumber='1' />
			<AppointmentItem id='a1' Start='2026-12-15T09:00:00' End='2026-12-15T10:00:00' Subject='Standup' Location='Room 1' />
			<AppointmentItem id='a2' Start='2026-12-15T09:00:00' End='2026-12-15T10:00:00' Subject='Standup' Location='Room 2' />
			<AppointmentItem id='a3' Start='2026-12-16T09:00:00' End='2026-12-16T10:00:00' Subject='Standup' Location='Room 1' />
			<TaskItem id='t1' Subject='Report' DueDate='2026-12-20T00:00:00' />
			<TaskItem id='t2' Subject='Report' DueDate='2026-12-20T00:00:00' />
			<MailItem id='m1' SenderName='Bob' To='Ann' Subject='Hi' SentOn='2026-12-01T08:00:00Z' Body='Hello' />
			<MailItem id='m2' SenderName='Bob' To='Ann' Subject='Hi' SentOn='2026-12-01T08:00:00Z' Body='Hello' />
			<MailItem id='m3' SenderName='Bob' To='Ann' Subject='Hi' SentOn='2026-12-02T08:00:00Z' Body='Hello' />
			</folder></store>";

		/// <summary>
		/// These are all the option names the tests touch. ProgramOptions is static, so the
		/// constructor turns every one off first to stop flags set by an earlier test from carrying
		/// over.
		/// </summary>
		static readonly string[] Options = { "AppAll", "AppStartDate", "AppEndDate", "AppSubject", "AppLocation",
			"ContactsAll", "ContactsName", "ContactsBusinessPhone", "ContactsMobilePhone", "ContactsCompany", "ContactsEmail",
			"TasksAll", "TasksStartDate", "TasksDueDate", "TasksSubject",
			"Mail", "MailFrom", "MailTo", "MailSubject", "MailSentOn", "MailBody" };

		/// <summary>
		/// GetTempFileName creates an empty file at once, and each test instance gets its own path.
		/// </summary>
		readonly string store = Path.GetTempFileName();

		public DuplicateRemovalTests()
		{
			File.WriteAllText(store, Folder);
			Environment.SetEnvironmentVariable("OUTLOOK_STORE", store);
			// Tasks are off; location, phone and the mail's recipient and body are not compared.
			foreach (string option in Options)
				ProgramOptions.SetBoolProperty(option, false);
			foreach (string option in new[] { "AppAll", "AppStartDate", "AppEndDate", "AppSubject",
				"ContactsAll", "ContactsName", "ContactsEmail", "Mail", "MailFrom", "MailSubject", "MailSentOn" })
				ProgramOptions.SetBoolProperty(option, true);
			// Initialize runs only after every flag is set, so it sees the final choice.
			ProgramOptions.Initialize();
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("OUTLOOK_STORE", null);
			File.Delete(store);
		}

		/// <summary>
		/// Returns the utility for the first top-level folder that the MAPI namespace lists. The
		/// loop returns on its first pass, so the throw is reached only when the collection is
		/// empty.
		/// </summary>
		static FolderUtility FolderUtilityOfTheStore()
		{
			foreach (MAPIFolder folder in new Application().GetNamespace("MAPI").Folders)
				return new Utilities(folder).FolderUtility;
			throw new InvalidOperationException("the store has no folder");
		}

		List<string> ItemsLeft()
		{
			// The file is reloaded on every call, so the list shows what removal wrote back, in
			// document order.
			return XDocument.Load(store).Descendants("folder").Elements().Select(item => (string)item.Attribute("id")).ToList();
		}

		[Fact]
		public void RemoveDuplicatesDeletesExactlyTheItemsEqualToAnEarlierOneInTheCheckedFields()
		{
			FolderUtilityOfTheStore().RemoveDuplicates();

			// With name and email compared, c2 matches c1 and is deleted, but c3 has a different
			// email. Location is not compared, so a2 matches a1, while a3 starts on another day.
			// Tasks stay because TasksAll is off. m2 matches m1, and m3 was sent on another day.
			Assert.Equal(new[] { "c1", "c3", "a1", "a3", "t1", "t2", "m1", "m3" }, ItemsLeft());
		}

		[Fact]
		public void RemoveDuplicatesReportsEachItemAndTheCounts()
		{
			FolderUtility utility = FolderUtilityOfTheStore();
			List<string> events = new List<string>();
			utility.SearchDuplicatesStart += (sender, e) => events.Add("start");
			utility.ItemCompleted += (sender, e) => events.Add(string.Join(" ", e.PercentCompleted, e.FolderName, e.DuplRemoved, e.IsRemoved, utility.AnalysedItemsCount, utility.ItemsTotal));
			utility.RemoveDuplicatesComplete += (sender, e) => events.Add("complete");

			utility.RemoveDuplicates();

			// PercentCompleted is the analysed count times 100 over 11, truncated: 1 gives 9, 7
			// gives 63 and 11 gives 100. DuplRemoved is a running total, and IsRemoved is true
			// only for c2, a2 and m2, the 2nd, 5th and 10th items.
			Assert.Equal(new[] { "start",
				"9 Mixed 0 False 1 11", "18 Mixed 1 True 2 11", "27 Mixed 1 False 3 11",
				"36 Mixed 1 False 4 11", "45 Mixed 2 True 5 11", "54 Mixed 2 False 6 11",
				"63 Mixed 2 False 7 11", "72 Mixed 2 False 8 11",
				"81 Mixed 2 False 9 11", "90 Mixed 3 True 10 11", "100 Mixed 3 False 11 11",
				"complete" }, events);
			Assert.Equal(11, utility.AnalysedItemsCount);
			// The two tasks count as analysed even though they are never compared, so all 11 items
			// are analysed and 3 are deleted.
			Assert.Equal(3, utility.DeletedItemsCount);
		}

		[Fact]
		public void DeleteDuplicatesRefusesAMailGroupWithFewerThanTwoFields()
		{
			Forms.Unregister();
			// Turning off From and SentOn leaves MailSubject as the only mail field checked, and
			// SaveXml writes this so the form reads it.
			foreach (string option in new[] { "MailFrom", "MailSentOn" })
				ProgramOptions.SetBoolProperty(option, false);
			ProgramOptions.SaveXml();

			using (OptionsForm form = new OptionsForm())
			{
				// Any dialogs the form opens when shown are closed by this helper, so the test can
				// carry on with the form.
				Forms.CloseFormsOpenedDuring(form.Show, form);
				// Behind the check: the test sets the status itself, and Purchase applies it.
				KeyManager.AppKeyManager.status = KeyManager.LicenseStatus.Purchased;
				Forms.CloseFormsOpenedDuring(((System.Windows.Forms.Button)form.Controls["btPurchase"]).PerformClick, form);

				// Clicking Dedupe with a single mail field opens exactly one form, a
				// MessageBoxForm.
				Assert.Equal(new[] { "MessageBoxForm" }, Forms.CloseFormsOpenedDuring(((System.Windows.Forms.Button)form.Controls["btDedupe"]).PerformClick, form));
			}
		}

		[Fact]
		public void ChooseFolderDialogCannotBeCreatedWithoutOutlook()
		{
			Environment.SetEnvironmentVariable("OUTLOOK_STORE", null);

			// With the variable cleared there is no store to reach, so constructing the dialog
			// throws COMException.
			Assert.Throws<COMException>(() => new ChooseFolderDialog());
		}

		[Fact]
		public void OptionsAreSavedAndReadBack()
		{
			ProgramOptions.SetBoolProperty("TasksAll", true);
			ProgramOptions.SaveXml();
			// Every option is flipped in memory after saving, so ReadXml has to bring back the
			// saved values: TasksAll and MailSentOn true, MailBody false.
			foreach (string option in Options)
				ProgramOptions.SetBoolProperty(option, !ProgramOptions.GetBoolProperty(option, false));

			ProgramOptions.ReadXml();

			Assert.True(ProgramOptions.GetBoolProperty("TasksAll", false));
			Assert.True(ProgramOptions.GetBoolProperty("MailSentOn", false));
			Assert.False(ProgramOptions.GetBoolProperty("MailBody", true));
		}

		[Fact]
		public void ReadXmlKeepsTheValuesWithoutAFileAndThrowsOnAnUnreadableOne()
		{
			string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DuplicateRemover.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			// With the options file gone, ReadXml finds nothing to read, and AppAll keeps the true
			// value the constructor gave it.
			File.Delete(file);

			ProgramOptions.ReadXml();
			Assert.True(ProgramOptions.GetBoolProperty("AppAll", false));

			// This element is never closed, and reading the unreadable file must throw.
			File.WriteAllText(file, "<Options><AppAll>");
			Assert.ThrowsAny<System.Exception>(() => ProgramOptions.ReadXml());
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Microsoft.Office.Interop.Outlook;

namespace Outlook.Utility
{
	public delegate void ItemsCompleteEventHandler(object sender, ItemCompleteEventArgs e);
	public delegate void ItemsAnalizingEventHandler(object sender, DuplicatesAnalizingEventArgs e);

	public class ItemCompleteEventArgs : EventArgs
	{
		public readonly int PercentCompleted;
		public readonly string FolderName;
		public readonly int DuplRemoved;
		public readonly bool IsRemoved;

		public ItemCompleteEventArgs(int percentCompleted, string folderName, int duplRemoved, bool isRemoved)
		{
			PercentCompleted = percentCompleted;
			FolderName = folderName;
			DuplRemoved = duplRemoved;
			IsRemoved = isRemoved;
		}
	}

	public class DuplicatesAnalizingEventArgs : EventArgs
	{
		public readonly string CurrentState;

		public DuplicatesAnalizingEventArgs(string currentState)
		{
			CurrentState = currentState;
		}
	}

	/// <summary>
	/// Removes the duplicate items of one folder by the rules of ProgramOptions: an item of a type
	/// that is on, whose chosen fields all equal those of an earlier item of the same type, is
	/// deleted. Items of a type that is off are analysed and kept.
	/// </summary>
	public class FolderUtility
	{
		private MAPIFolder m_folder;
		private int m_analysedItemsCount;
		private int m_itemsTotal;
		private int m_deletedItemsCount;

		public event ItemsCompleteEventHandler ItemCompleted;
		public event ItemsAnalizingEventHandler SearchDuplicatesStart;
		public event EventHandler RemoveDuplicatesComplete;

		public FolderUtility(MAPIFolder folder)
		{
			m_folder = folder;
		}

		public int AnalysedItemsCount
		{
			get { return m_analysedItemsCount; }
		}

		public int ItemsTotal
		{
			get { return m_itemsTotal; }
		}

		public int DeletedItemsCount
		{
			get { return m_deletedItemsCount; }
		}

		public void RemoveDuplicates()
		{
			if (SearchDuplicatesStart != null)
				SearchDuplicatesStart(this, new DuplicatesAnalizingEventArgs("Analysing items"));

			// The items are listed first, since deleting while going through Items skips items.
			ArrayList items = new ArrayList();
			foreach (object item in m_folder.Items)
				items.Add(item);
			m_itemsTotal = items.Count;
			m_analysedItemsCount = 0;
			m_deletedItemsCount = 0;

			HashSet<string> seen = new HashSet<string>();
			foreach (object item in items)
			{
				string key = DuplicateKey(item);
				bool removed = key != null && !seen.Add(key);
				if (removed)
				{
					Delete(item);
					m_deletedItemsCount++;
				}
				m_analysedItemsCount++;
				if (ItemCompleted != null)
					ItemCompleted(this, new ItemCompleteEventArgs(m_analysedItemsCount * 100 / m_itemsTotal, m_folder.Name, m_deletedItemsCount, removed));
			}

			if (RemoveDuplicatesComplete != null)
				RemoveDuplicatesComplete(this, EventArgs.Empty);
		}

		/// <summary>
		/// The item's type and the values of its chosen fields; null for a type that is off.
		/// </summary>
		private static string DuplicateKey(object item)
		{
			AppointmentItem appointment = item as AppointmentItem;
			if (appointment != null)
				return Key("AppAll", "AppStartDate", appointment.Start, "AppEndDate", appointment.End,
					"AppSubject", appointment.Subject, "AppLocation", appointment.Location);
			ContactItem contact = item as ContactItem;
			if (contact != null)
				return Key("ContactsAll", "ContactsName", contact.FullName, "ContactsBusinessPhone", contact.BusinessTelephoneNumber,
					"ContactsMobilePhone", contact.MobileTelephoneNumber, "ContactsCompany", contact.CompanyName, "ContactsEmail", contact.Email1Address);
			TaskItem task = item as TaskItem;
			if (task != null)
				return Key("TasksAll", "TasksStartDate", task.StartDate, "TasksDueDate", task.DueDate, "TasksSubject", task.Subject);
			MailItem mail = item as MailItem;
			if (mail != null)
				return Key("Mail", "MailFrom", mail.SenderName, "MailTo", mail.To, "MailSubject", mail.Subject,
					"MailSentOn", mail.SentOn, "MailBody", mail.Body);
			return null;
		}

		/// <summary>
		/// fields holds pairs of a rule name and the field's value.
		/// </summary>
		private static string Key(string typeRule, params object[] fields)
		{
			if (!ProgramOptions.GetRule(typeRule))
				return null;
			StringBuilder key = new StringBuilder(typeRule);
			for (int i = 0; i < fields.Length; i += 2)
			{
				if (ProgramOptions.GetRule((string)fields[i]))
					key.Append('\0').Append(fields[i]).Append('=').Append(Convert.ToString(fields[i + 1], CultureInfo.InvariantCulture));
			}
			return key.ToString();
		}

		private static void Delete(object item)
		{
			if (item is AppointmentItem)
				((AppointmentItem)item).Delete();
			else if (item is ContactItem)
				((ContactItem)item).Delete();
			else if (item is TaskItem)
				((TaskItem)item).Delete();
			else
				((MailItem)item).Delete();
		}
	}
}

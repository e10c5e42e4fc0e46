// A plain stand-in for Outlook, which can't be had here: it holds only the members of Outlook's
// object model that Outlook.Utility calls. Its store is one XML file named by the environment
// variable OUTLOOK_STORE: nested <folder name="..."> elements holding items, each item an element
// named after its class (AppointmentItem, ContactItem, TaskItem, MailItem) with one attribute a
// property, dates in ISO 8601. Without the variable or the file, new Application() throws a
// COMException, as on a machine without Outlook. Delete() removes the item from the file at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
	public class Application
	{
		private readonly NameSpace mapi;

		public Application()
		{
			string path = Environment.GetEnvironmentVariable("OUTLOOK_STORE");
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
				throw new COMException("Outlook is not available: OUTLOOK_STORE names no store file");
			mapi = new NameSpace(path);
		}

		public NameSpace GetNamespace(string type)
		{
			return mapi;
		}
	}

	public class NameSpace
	{
		private readonly string path;
		private readonly XDocument store;

		internal NameSpace(string path)
		{
			this.path = path;
			store = XDocument.Load(path);
		}

		public Folders Folders
		{
			get { return new Folders(this, store.Root); }
		}

		internal void Save()
		{
			store.Save(path);
		}
	}

	public class Folders : IEnumerable
	{
		private readonly NameSpace mapi;
		private readonly XElement parent;

		internal Folders(NameSpace mapi, XElement parent)
		{
			this.mapi = mapi;
			this.parent = parent;
		}

		public IEnumerator GetEnumerator()
		{
			foreach (XElement folder in parent.Elements("folder"))
				yield return new MAPIFolder(mapi, folder);
		}
	}

	public class MAPIFolder
	{
		private readonly NameSpace mapi;
		private readonly XElement folder;

		internal MAPIFolder(NameSpace mapi, XElement folder)
		{
			this.mapi = mapi;
			this.folder = folder;
		}

		public string Name
		{
			get { return (string)folder.Attribute("name") ?? ""; }
		}

		public Folders Folders
		{
			get { return new Folders(mapi, folder); }
		}

		public Items Items
		{
			get { return new Items(mapi, folder); }
		}
	}

	public class Items : IEnumerable
	{
		private readonly List<object> items = new List<object>();

		internal Items(NameSpace mapi, XElement folder)
		{
			foreach (XElement item in folder.Elements())
			{
				switch (item.Name.LocalName)
				{
					case "AppointmentItem": items.Add(new AppointmentItem(mapi, item)); break;
					case "ContactItem": items.Add(new ContactItem(mapi, item)); break;
					case "TaskItem": items.Add(new TaskItem(mapi, item)); break;
					case "MailItem": items.Add(new MailItem(mapi, item)); break;
				}
			}
		}

		public int Count
		{
			get { return items.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	/// <summary>
	/// What the item classes share: reading their properties from the item's element, and Delete.
	/// </summary>
	public abstract class StoreItem
	{
		private readonly NameSpace mapi;
		private readonly XElement item;

		internal StoreItem(NameSpace mapi, XElement item)
		{
			this.mapi = mapi;
			this.item = item;
		}

		protected string Text(string property)
		{
			return (string)item.Attribute(property) ?? "";
		}

		protected DateTime Date(string property)
		{
			XAttribute value = item.Attribute(property);
			return value == null ? DateTime.MinValue : DateTime.Parse(value.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		}

		public void Delete()
		{
			// Done in a finally block, which a Thread.Abort (Cancel in the progress window) waits
			// for, so the store file is never left half written.
			try { }
			finally
			{
				item.Remove();
				mapi.Save();
			}
		}
	}

	public class AppointmentItem : StoreItem
	{
		internal AppointmentItem(NameSpace mapi, XElement item) : base(mapi, item) { }

		public DateTime Start { get { return Date("Start"); } }
		public DateTime End { get { return Date("End"); } }
		public string Subject { get { return Text("Subject"); } }
		public string Location { get { return Text("Location"); } }
	}

	public class ContactItem : StoreItem
	{
		internal ContactItem(NameSpace mapi, XElement item) : base(mapi, item) { }

		public string FullName { get { return Text("FullName"); } }
		public string BusinessTelephoneNumber { get { return Text("BusinessTelephoneNumber"); } }
		public string MobileTelephoneNumber { get { return Text("MobileTelephoneNumber"); } }
		public string CompanyName { get { return Text("CompanyName"); } }
		public string Email1Address { get { return Text("Email1Address"); } }
	}

	public class TaskItem : StoreItem
	{
		internal TaskItem(NameSpace mapi, XElement item) : base(mapi, item) { }

		public DateTime StartDate { get { return Date("StartDate"); } }
		public DateTime DueDate { get { return Date("DueDate"); } }
		public string Subject { get { return Text("Subject"); } }
	}

	public class MailItem : StoreItem
	{
		internal MailItem(NameSpace mapi, XElement item) : base(mapi, item) { }

		public string SenderName { get { return Text("SenderName"); } }
		public string To { get { return Text("To"); } }
		public string Subject { get { return Text("Subject"); } }
		public DateTime SentOn { get { return Date("SentOn"); } }
		public string Body { get { return Text("Body"); } }
	}
}

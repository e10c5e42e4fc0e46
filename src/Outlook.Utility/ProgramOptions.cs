using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Outlook.Utility
{
	/// <summary>
	/// The user's choices of item types and matching fields, by the names OptionsForm uses, kept in
	/// one XML file in the user's application data folder.
	/// </summary>
	public static class ProgramOptions
	{
		private static Dictionary<string, bool> m_properties = new Dictionary<string, bool>();
		private static Dictionary<string, bool> m_rules = new Dictionary<string, bool>();

		private static string FileName
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DuplicateRemover.xml"); }
		}

		public static bool GetBoolProperty(string name, bool defaultValue)
		{
			bool value;
			return m_properties.TryGetValue(name, out value) ? value : defaultValue;
		}

		public static void SetBoolProperty(string name, bool value)
		{
			m_properties[name] = value;
		}

		/// <summary>
		/// Takes the current values into the rules that FolderUtility compares items by.
		/// </summary>
		public static void Initialize()
		{
			m_rules = new Dictionary<string, bool>(m_properties);
		}

		internal static bool GetRule(string name)
		{
			bool value;
			return m_rules.TryGetValue(name, out value) && value;
		}

		public static void SaveXml()
		{
			XElement options = new XElement("Options");
			foreach (KeyValuePair<string, bool> property in m_properties)
				options.Add(new XElement(property.Key, property.Value));
			Directory.CreateDirectory(Path.GetDirectoryName(FileName));
			options.Save(FileName);
		}

		/// <summary>
		/// A missing file leaves the values as they are; an unreadable one throws.
		/// </summary>
		public static void ReadXml()
		{
			if (!File.Exists(FileName))
				return;
			foreach (XElement option in XElement.Load(FileName).Elements())
				m_properties[option.Name.LocalName] = (bool)option;
		}
	}
}

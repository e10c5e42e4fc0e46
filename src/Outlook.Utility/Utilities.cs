using Microsoft.Office.Interop.Outlook;

namespace Outlook.Utility
{
	/// <summary>
	/// The duplicate removal tools for one Outlook folder.
	/// </summary>
	public class Utilities
	{
		private FolderUtility m_folderUtility;

		public Utilities(MAPIFolder folder)
		{
			m_folderUtility = new FolderUtility(folder);
		}

		public FolderUtility FolderUtility
		{
			get { return m_folderUtility; }
		}
	}
}

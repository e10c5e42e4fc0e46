using System;
using Microsoft.Office.Interop.Outlook;

namespace Outlook.Utility
{
	/// <summary>
	/// Connects to Outlook and lists the folders of its stores as a tree; Folder is the folder
	/// chosen with OK.
	/// </summary>
	public class ChooseFolderDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TreeView tvFolders;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private Microsoft.Office.Interop.Outlook.Application m_outlook;
		private NameSpace m_mapi;
		private MAPIFolder m_folder;

		public ChooseFolderDialog()
		{
			// Throws where Outlook can't be created.
			m_outlook = new Microsoft.Office.Interop.Outlook.Application();
			m_mapi = m_outlook.GetNamespace("MAPI");

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public MAPIFolder Folder
		{
			get { return m_folder; }
		}

		/// <summary>
		/// Lets go of the Outlook objects, the folders in the tree too.
		/// </summary>
		public void ReleaseOutlook()
		{
			tvFolders.Nodes.Clear();
			m_folder = null;
			m_mapi = null;
			m_outlook = null;
			GC.Collect();
			GC.WaitForPendingFinalizers();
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
			this.tvFolders = new System.Windows.Forms.TreeView();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tvFolders
			// 
			this.tvFolders.HideSelection = false;
			this.tvFolders.Location = new System.Drawing.Point(8, 8);
			this.tvFolders.Name = "tvFolders";
			this.tvFolders.Size = new System.Drawing.Size(304, 256);
			this.tvFolders.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(144, 272);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(232, 272);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// ChooseFolderDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(320, 303);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tvFolders);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChooseFolderDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Choose Outlook Folder";
			this.Load += new System.EventHandler(this.ChooseFolderDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ChooseFolderDialog_Load(object sender, System.EventArgs e)
		{
			AddFolders(tvFolders.Nodes, m_mapi.Folders);
		}

		private static void AddFolders(System.Windows.Forms.TreeNodeCollection nodes, Folders folders)
		{
			foreach (MAPIFolder folder in folders)
			{
				System.Windows.Forms.TreeNode node = nodes.Add(folder.Name);
				node.Tag = folder;
				AddFolders(node.Nodes, folder.Folders);
			}
		}

		/// <summary>
		/// Closes with OK only once a folder is chosen.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (tvFolders.SelectedNode == null)
				return;
			m_folder = (MAPIFolder)tvFolders.SelectedNode.Tag;
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}
	}
}

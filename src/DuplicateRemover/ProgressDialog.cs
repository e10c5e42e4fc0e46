/*
 * Runs duplicate removal on a background thread while a modal window shows its progress, and lets
 * the user stop it early. ShowRemovingDialog subscribes three handlers to the given
 * FolderUtility's events and then shows the dialog; Load starts the worker thread, which calls
 * RemoveDuplicates. Each event handler uses BeginInvoke to pass its data to a method that updates
 * labels and the progress bar on the UI thread. Cancel, Esc and trial expiry abort the worker, and
 * every ending path hides the window, reports counts and closes. The handlers share the
 * folderUtility and t fields, so ShowRemovingDialog must run before the form loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace DuplicateRemover
{
	public class ProgressDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cancel;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label folderNameLabel;
		/// <summary>
		/// Assigned only by ShowRemovingDialog; the worker thread, the handlers and ShowStatistics
		/// all read it without a null check.
		/// </summary>
		private Outlook.Utility.FolderUtility folderUtility = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblDeletedDuplicates;
		private System.Windows.Forms.Label percentCompletedLabel;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label remainItemsLabel;
		/// <summary>
		/// Created in Load; Cancel, Esc, trial expiry and Closed abort it.
		/// </summary>
		private System.Threading.Thread t;
		public ProgressDialog()
		{
			InitializeComponent();
			this.Icon = global::DuplicateRemover.Properties.Resources.app;
		}

		/// <summary>
		/// Aborts the worker before showing statistics, so the counts shown are those reached so
		/// far. The abort also makes the worker queue a Close of its own.
		/// </summary>
		private void cancel_Click(object sender, System.EventArgs e)
		{
			t.Abort();
			this.Hide();
			this.ShowStatistics();
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// ProgressBar keeps its default 0 to 100 range here, so PercentCompleted must stay in that
		/// range when assigned to Value.
		/// </summary>
		private void OnItemCompleted(Outlook.Utility.ItemCompleteEventArgs e)
		{
			progressBar1.Value = e.PercentCompleted;
			this.percentCompletedLabel.Text = e.PercentCompleted.ToString() + "%";
			this.folderNameLabel.Text = e.FolderName;
			lblDeletedDuplicates.Text = e.DuplRemoved.ToString();
			// Shows AnalysedItemsCount over ItemsTotal, e.g. "12/340".
			remainItemsLabel.Text = folderUtility.AnalysedItemsCount.ToString() + "/" + folderUtility.ItemsTotal.ToString();
		}

		private void fu_ItemCompleted(object sender, Outlook.Utility.ItemCompleteEventArgs e)
		{
			// BeginInvoke queues the update on the UI thread and returns at once, so this handler
			// can run off the UI thread.
			ItemCompletedDelegate ici = new ItemCompletedDelegate(OnItemCompleted);
			this.BeginInvoke(ici, new object[] {e} );
			///temporary decision for trial for free licence
			if(KeyManager.AppKeyManager.status ==KeyManager.LicenseStatus.Trial && e.IsRemoved)
			{
				// In Trial status each removed item is recorded, and the status is checked again
				// afterwards because recording can end the trial.
				KeyManager.AppKeyManager.updateTrialRecords(1);
				if (KeyManager.AppKeyManager.status ==KeyManager.LicenseStatus.Trial_ended)
				{
					// Completion is queued before the abort so that the statistics path still
					// runs; the null EventArgs is never read.
					this.fu_RemoveDuplicatesComplete(sender,null);
					t.Abort();
				}
			}
		}

		/// <summary>
		/// Hiding first leaves only the statistics box on screen before the form closes.
		/// </summary>
		private void OnDuplicateComplete()
		{
			this.Hide();
			this.ShowStatistics();
			Close();
		}

		private void fu_RemoveDuplicatesComplete(object sender, System.EventArgs e)
		{
			DuplicateCompleteDelegate dcd =new DuplicateCompleteDelegate(OnDuplicateComplete);
			this.BeginInvoke(dcd);
			
		}

		private void OnSearchDuplicatesStart(Outlook.Utility.DuplicatesAnalizingEventArgs e)
		{
			this.Focus();
			// A new search phase restarts the bar at 0, and label1 shows the state text for that
			// phase.
			progressBar1.Value = 0;
			label1.Text = e.CurrentState;
		}

		private void fu_SearchDuplicatesStart(object sender, Outlook.Utility.DuplicatesAnalizingEventArgs e)
		{
			SearchDuplicateStartDelegate sds = new SearchDuplicateStartDelegate(OnSearchDuplicatesStart);
			this.BeginInvoke(sds, new object[] {e});
		}
		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.cancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.remainItemsLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.folderNameLabel = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.percentCompletedLabel = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblDeletedDuplicates = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(8, 128);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(252, 16);
			this.progressBar1.Step = 1;
			this.progressBar1.TabIndex = 0;
			// 
			// cancel
			// 
			this.cancel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.61F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.cancel.Location = new System.Drawing.Point(272, 124);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(75, 25);
			this.cancel.TabIndex = 1;
			this.cancel.Text = "Cancel";
			this.cancel.Click += new System.EventHandler(this.cancel_Click);
			this.cancel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ProgressDialog_KeyPress);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(144, 16);
			this.label1.TabIndex = 2;
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// remainItemsLabel
			// 
			this.remainItemsLabel.Location = new System.Drawing.Point(160, 8);
			this.remainItemsLabel.Name = "remainItemsLabel";
			this.remainItemsLabel.Size = new System.Drawing.Size(100, 16);
			this.remainItemsLabel.TabIndex = 3;
			this.remainItemsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "Folder";
			// 
			// folderNameLabel
			// 
			this.folderNameLabel.Location = new System.Drawing.Point(8, 72);
			this.folderNameLabel.Name = "folderNameLabel";
			this.folderNameLabel.Size = new System.Drawing.Size(344, 40);
			this.folderNameLabel.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 16);
			this.label3.TabIndex = 6;
			this.label3.Text = "Percent Completed";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// percentCompletedLabel
			// 
			this.percentCompletedLabel.Location = new System.Drawing.Point(160, 24);
			this.percentCompletedLabel.Name = "percentCompletedLabel";
			this.percentCompletedLabel.Size = new System.Drawing.Size(100, 16);
			this.percentCompletedLabel.TabIndex = 7;
			this.percentCompletedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 16);
			this.label4.TabIndex = 8;
			this.label4.Text = "Deleted Duplicates";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDeletedDuplicates
			// 
			this.lblDeletedDuplicates.Location = new System.Drawing.Point(160, 40);
			this.lblDeletedDuplicates.Name = "lblDeletedDuplicates";
			this.lblDeletedDuplicates.Size = new System.Drawing.Size(100, 16);
			this.lblDeletedDuplicates.TabIndex = 9;
			this.lblDeletedDuplicates.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ProgressDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(362, 159);
			this.ControlBox = false;
			this.Controls.Add(this.lblDeletedDuplicates);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.percentCompletedLabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.folderNameLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.remainItemsLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.progressBar1);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "ProgressDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Anti-Dupe for Microsoft Outlook";
			this.Closed += new System.EventHandler(this.ProgressDialog_Closed);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ProgressDialog_KeyPress);
			this.Load += new System.EventHandler(this.ProgressDialog_Load);
			this.ResumeLayout(false);

		}

		private void ProgressDialog_Closed(object sender, System.EventArgs e)
		{
			try
			{
				// Stops a worker that is still running when the form closes by any path; an
				// exception here is reported only as "Error".
				if(t != null && t.IsAlive)
					t.Abort();
			}
			catch(Exception)
			{
				DuplicateRemover.MB.ShowInfo("Error");
			}
		}

		private void ProgressDialog_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// The Escape character has code 27, the same as Keys.Escape, so Esc acts like Cancel.
			// This handler is attached to both the form and the cancel button.
			if(Convert.ToInt32(e.KeyChar) == (int)Keys.Escape)
			{
				t.Abort();
				this.Hide();
				this.ShowStatistics();
				Close();
			}
		}

		private void RemoveDuplicatesThread()
		{
			try
			{
				// Runs on the worker thread and returns only when removal finishes, fails or is
				// aborted.
				folderUtility.RemoveDuplicates();
			}
			catch(System.Threading.ThreadAbortException)
			{
				// The abort from Cancel, Esc or trial end queues a Close on the UI thread.
				this.BeginInvoke( new CloseDelegate(this.Close));
			}
			catch(Exception)
			{
				// Any other exception is a failed run: it is reported before the window closes.
				this.BeginInvoke( new CloseDelegate(this.OnRemoveDuplicatesFailed));
			}
		}

		private void OnRemoveDuplicatesFailed()
		{
			// The message reports the counts reached before the failure.
			this.Hide();
			DuplicateRemover.MB.ShowError("Error removing duplicates. Analysed: " + folderUtility.AnalysedItemsCount.ToString() +
				" Deleted: " + folderUtility.DeletedItemsCount.ToString());
			Close();
		}

		public void ShowRemovingDialog(Outlook.Utility.FolderUtility fu, IWin32Window owner)
		{
			folderUtility = fu;
			folderUtility.ItemCompleted += new Outlook.Utility.ItemsCompleteEventHandler(fu_ItemCompleted);
			folderUtility.SearchDuplicatesStart += new Outlook.Utility.ItemsAnalizingEventHandler(fu_SearchDuplicatesStart);
			folderUtility.RemoveDuplicatesComplete += new EventHandler(fu_RemoveDuplicatesComplete);
			// Blocks until the dialog closes; its Load event starts the worker, so the three
			// handlers are attached before any event can fire.
			this.ShowDialog(owner);
		}

		private void ShowStatistics()
		{
			// TopMost keeps the dialog in front while the owned message box is shown; it is reset
			// afterwards.
			this.TopMost = true;
			this.Refresh();
			// The second line depends on the counts: with 0 deleted it reads "No duplicates…";
			// with, for example, Analysed 340 and Deleted 12 in Trial status it reads "All
			// duplicate records…"; after Trial_ended it is left empty.
			MessageBox.Show(this, "Analysed: " + folderUtility.AnalysedItemsCount.ToString() + " Deleted: " +
				folderUtility.DeletedItemsCount.ToString()
				+ '\n' + (folderUtility.DeletedItemsCount == 0 ? "No duplicates were found in this folder.\nPlease choose another folder" : 
					(KeyManager.AppKeyManager.status != KeyManager.LicenseStatus.Trial_ended
					 ?"All duplicate records have been removed from this folder.\nPlease choose another folder":"")),
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			this.TopMost = false;
			this.Refresh();
		}

		private void ProgressDialog_Load(object sender, System.EventArgs e)
		{
			// Starting the worker from Load ensures the form exists before BeginInvoke is called.
			t = new System.Threading.Thread(new System.Threading.ThreadStart(RemoveDuplicatesThread));
			t.Start();
		}

		/// <summary>
		/// Signatures used to marshal event data through BeginInvoke.
		/// </summary>
		private delegate void ItemCompletedDelegate(Outlook.Utility.ItemCompleteEventArgs e);
		private delegate void DuplicateCompleteDelegate();
		private delegate void CloseDelegate();
		private delegate void SearchDuplicateStartDelegate(Outlook.Utility.DuplicatesAnalizingEventArgs e);
	}
}

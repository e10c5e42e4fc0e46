/*
 * Runs the options window as the whole program only when SingleProgramInstance reports no other
 * running copy; otherwise it calls RaiseOtherProcess and ends.
 */
using System;
using System.Windows.Forms;

namespace DuplicateRemover
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			using (SpecialServices.SingleProgramInstance instance = new SpecialServices.SingleProgramInstance())
			{
				if (instance.IsSingleInstance)
				{
					Application.EnableVisualStyles();
					Application.Run(new OptionsForm());
				}
				else
				{
					instance.RaiseOtherProcess();
				}
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DuplicateRemover.Tests
{
	static class Forms
	{
		public const string ProgramKey = @"Software\DuplicateRemover";

		/// <summary>
		/// Runs action, closing every form other than keep that opens meanwhile (modal dialogs and
		/// message boxes), and returns their type names.
		/// </summary>
		public static List<string> CloseFormsOpenedDuring(Action action, Form keep)
		{
			List<string> opened = new List<string>();
			using (Timer timer = new Timer())
			{
				timer.Interval = 200;
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
					{
						if (form != keep && form.Visible)
						{
							opened.Add(form.GetType().Name);
							form.Close();
						}
					}
				};
				timer.Start();
				action();
			}
			return opened;
		}

		/// <summary>
		/// Nothing registered: the program's key is removed and the status read anew.
		/// </summary>
		public static void Unregister()
		{
			Registry.CurrentUser.DeleteSubKeyTree(ProgramKey, false);
			KeyManager.AppKeyManager.checkKey();
		}
	}
}

using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace SpecialServices
{
    /// <summary>
    /// This class checks to make sure that only one instamce of 
    /// this application is running a time.
    /// </summary>
    public class SingleProgramInstance : IDisposable
    {
        /// <summary>
        /// ShowWindow command that restores a minimized window.
        /// </summary>
        const int SW_RESTORE = 9; 

        //constructor which used name of executing assembly
        public SingleProgramInstance()
        {
            _owned = false;
            // The mutex is named after the assembly. _owned is true only when this call created
            // the mutex, meaning no other instance holds it.
            _processSync = new Mutex(true, Assembly.GetExecutingAssembly().GetName().Name, out _owned);
        }

        //constructor which accepts identifier
        public SingleProgramInstance(string identifier)
        {
            _owned = false;
            // Appending the identifier means instances with different identifiers do not block
            // each other.
            _processSync = new Mutex(true, Assembly.GetExecutingAssembly().GetName().Name + identifier, out _owned);
        }

        //properties
        public bool IsSingleInstance
        {
            get
            {
                return _owned;
            }
        }

        #region IDisposable Members

        //implementing IDisposable
		public void Dispose()
		{
			Release();
			GC.SuppressFinalize( this );
		}

        #endregion

		/// <summary>
		/// Private variables.
		/// </summary>
        private bool _owned;
        private Mutex _processSync;

		/// <summary>
		/// Destructor.
		/// </summary>
		~SingleProgramInstance()
		{
			// The finalizer thread does not own the mutex and cannot release it, so only the
			// handle is closed; the mutex is abandoned when its owning thread ends.
			_processSync.Close();
		}

        /// <summary>
        /// This method raises other instances of the application and activate the window.
        /// </summary>
        public void RaiseOtherProcess()
        {
            Process currentProcess = Process.GetCurrentProcess();

            // Matches by assembly name, so only processes whose executable has the same name are
            // found.
            foreach (Process process in Process.GetProcessesByName(Assembly.GetExecutingAssembly().GetName().Name))
            {
                if (currentProcess.Id != process.Id)
                {
                    IntPtr windowHandle = process.MainWindowHandle;

                    // A minimized window is restored first, because bringing it to the foreground
                    // alone would leave it minimized.
                    if (IsIconic(windowHandle))
                    {
                        ShowWindowAsync(windowHandle, SW_RESTORE);
                    }

                    SetForegroundWindow(windowHandle);

                    // Only the first other instance found is brought forward.
                    break;
                }
            }
        }

        [DllImport("user32.dll", EntryPoint = "IsIconic")]
        private static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// This method releases all the resources.
		/// </summary>
		private void Release()
		{
			// The mutex is released only if owned, and the flag is cleared so a second Dispose does
			// not release it twice. The handle is closed either way.
			if (_owned)
			{
				_processSync.ReleaseMutex();
				_owned = false;
			}
			_processSync.Close();
		}
    }
}

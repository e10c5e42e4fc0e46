using System;
using Microsoft.Win32;

namespace MelbeRel
{
	/// <summary>
	/// Tells whether the OS has User Account Control and how it is set.
	/// </summary>
	public static class VistaTools
	{
		/// <summary>
		/// Windows NT 6 (Vista) or later.
		/// </summary>
		public static bool IsUACEnabledOS()
		{
			return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
		}

		/// <summary>
		/// Reads EnableLUA: UAC is enabled when the value exists, and disabled when it is 0.
		/// </summary>
		public static ElevationInfoOS GetUACInfo()
		{
			ElevationInfoOS info = new ElevationInfoOS();
			info.MajorVersion = Environment.OSVersion.Version.Major;
			info.ElevantType = ELEVATION_STATE.ElevationNotDetected;
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System"))
			{
				object enableLUA = key == null ? null : key.GetValue("EnableLUA");
				info.ElevantEnabled = enableLUA != null;
				if (enableLUA != null && Convert.ToInt32(enableLUA) == 0)
					info.ElevantType = ELEVATION_STATE.ElevationDisabled;
			}
			return info;
		}
	}
}

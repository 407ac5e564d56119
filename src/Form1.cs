using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace PostInstall
{
	public class Form1 : System.Windows.Forms.Form
	{
		[DllImport("shell32")]
		static extern int ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

		[DllImport("PostInstall2.dll", SetLastError=true)]
		static extern int GetStartMenu(
			[MarshalAs(UnmanagedType.Bool)] Boolean	bCommon,
			[MarshalAs(UnmanagedType.LPWStr)] StringBuilder	wszPath,
			int	iPathLen);

		[DllImport("PostInstall2.dll", SetLastError=true)]
		static extern int CreateLink(	[MarshalAs(UnmanagedType.LPWStr)] string	wszPathObj,
										[MarshalAs(UnmanagedType.LPWStr)] string	wszFullPath,
										[MarshalAs(UnmanagedType.LPWStr)] string	wszDesc);

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] strArgs)
		{
			//
			// We must have only a single argument, the one in strValidArg
			//
			if ((null == strArgs) ||
				(1 != strArgs.Length) || 
				(0 != String.Compare(strValidArg, strArgs[0])))
			{
				return;
			}

			//
			// Go to the registry and find the installation location
			// If for some reason this fails, bail out
			//
			string			strInstallDir = null;
			Boolean			bAllUsers = false;
			try
			{
				using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(strKeyName))
				{
					// A missing key or value makes rk or strInstallType null, and the resulting
					// exception is caught below, ending the run silently.
					strInstallDir = rk.GetValue(strInstallDirValueName) as string;
					string strInstallType = rk.GetValue(strInstallTypeValueName) as string;
					// Only the exact string "1" selects the all-users Start menu; any other value
					// installs for the current user.
					bAllUsers = (0 == strInstallType.CompareTo("1"));
				}
			}
			catch
			{
				return;
			}

			//
			// Find the directory where we installed, as per the value we
			// got from the registry. If it doesn't exist, then
			// we don't even bother running this.
			//
			DirectoryInfo di = new DirectoryInfo(strInstallDir);
			if (!di.Exists)
			{
				return;
			}
		
			// Find the hidden folder and make it actually hidden!
			foreach (DirectoryInfo diSub in di.GetDirectories())
			{
				// The comparison is case-sensitive, and only the first matching folder is hidden.
				if (0 == String.Compare(strHiddenDirName, diSub.Name))
				{
					diSub.Attributes |= FileAttributes.Hidden;
					break;
				}
			}
			
			// Bring up Explorer with this directory in it
			ShellExecute(IntPtr.Zero, "open", di.FullName, null, null, SW_SHOWNA);

			// Now create the shortcut to the file
			StringBuilder	strSM = new StringBuilder(MAX_PATH);
			// The buffer capacity of MAX_PATH is passed as the length the native call may fill.
			int hr = GetStartMenu(bAllUsers, strSM, strSM.Capacity);
			// strShortcutDir begins with a backslash, so the Start menu path is expected without a
			// trailing one.
			strSM.Append(strShortcutDir);
			di = new DirectoryInfo(strSM.ToString());
			if (!di.Exists)
			{
				// Create also builds any missing parent folders in the shortcut path.
				di.Create();
			}
			
			// The relative path is appended with no separator, so the registry value must already
			// end with a backslash.
			string strSource = strInstallDir+strMCLSource;
			strSM.Append(strShortcut);
			hr = CreateLink(strSource, strSM.ToString(), "");
		}

		private static string	strKeyName = @"Software\Microsoft\Windows XP Media Center SDK";
		private static string	strInstallDirValueName = "InstallationLocation";
		private static string	strInstallTypeValueName = "InstallationType";
		private static string	strHiddenDirName = @"SDK Installer";
		private static string	strValidArg = "/finishInstall";
		private static string	strMCLSource = @"HTML Templates\SamplePages.mcl";
		private static string	strShortcutDir =  @"\Programs\Accessories\Media Center\Media Center Programs\";
		private static string	strShortcut = "SamplePages.mcl.lnk";

		private const int		MAX_PATH = 260;
		/// <summary>
		/// Shows the Explorer window without taking focus from the active window.
		/// </summary>
		public static int		SW_SHOWNA = 8;

		public Form1()
		{
		}
	}
}

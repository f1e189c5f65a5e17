using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace Cysaren.Shell
{
	/// <summary>
	/// The static class LicenseChecking checks development license on application startup
	/// </summary>
	internal static class LicenseChecking
	{
		//
		// Constants

		/// <summary>
		/// The component name
		/// </summary>
		public const string c_CysarenComponentName = "ShellBrowser .Net Edition";

		/// <summary>
		/// The component url
		/// </summary>
		public const string c_CysarenComponentUrl = "http://www.vendor.example/developer/index.shtml";

		/// <summary>
		/// Message to inform about "no development license available"
		/// </summary>
		public const string c_MessageDevelopmentLicenseContent = "You may not use the ShellBrowser .Net Edition components in an IDE.\r\n" +
																 "Would you like to get further information on the components features and how to purchase it?";

		/// <summary>
		/// Message header to inform about "no development license available"
		/// </summary>
		public const string c_MessageDevelopmentLicenseHeader = "ShellBrowser .Net Edition: No Development License found";

		/// <summary>
		/// Type in CysarenDesign.dll for design-time information form
		/// </summary>
		private const string c_DesignType = "CysarenDesign.CysarenDesign";

		/// <summary>
		/// DLL-Name for registry installation check
		/// </summary>
		private const string c_CysarenDesignDll = "CysarenDesign.dll";

		/// <summary>
		/// Registry key of the installation
		/// </summary>
		private const string c_RegKeyShellBrowser = @"SOFTWARE\CYSAREN Software\ShellBrowser.Net";

		/// <summary>
		/// Registry value holding the installation path
		/// </summary>
		private const string c_RegValueAppPath = "AppPath";

		/// <summary>
		/// Binary directory below the installation path
		/// </summary>
		private const string c_CysarenBinDir = "Bin";

		/// <summary>
		/// Set only by VerifyDevelopmentLicense when the design DLL carries this assembly's public
		/// key; stays null otherwise.
		/// </summary>
		private static Assembly m_DesignAssembly;

		/// <summary>
		/// Shows the Component Information window
		/// </summary>
		public static void ShowComponentInformation()
		{
			// Without a verified design assembly there is no information window to show, so the
			// call does nothing.
			if (m_DesignAssembly == null) {
				return;
			}

			Type cysarenDesignType = m_DesignAssembly.GetType(c_DesignType);
			object cysarenDesignInstance = m_DesignAssembly.CreateInstance(c_DesignType);
			// Late-bound call, so this assembly has no compile-time reference to
			// CysarenDesign.dll. The arguments are name, an empty second string and the url.
			cysarenDesignType.InvokeMember("ShowInfo",
									   BindingFlags.InvokeMethod, null,
									   cysarenDesignInstance,
									   new object[] { c_CysarenComponentName, "", c_CysarenComponentUrl },
									   System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Verifies a specified public key. If the value is true, the key equals the public key of this assembly.
		/// </summary>
		private static object VerifyPublicKey(object pkey)
		{
			// Key must be an array of bytes
			byte[] bkey = pkey as byte[];
			// A null or unsigned key on either side counts as a mismatch, so an unsigned build
			// never verifies.
			byte[] assemblyKey = Assembly.GetExecutingAssembly().GetName().GetPublicKey();
			if (bkey == null) {
				return false;
			}

			if (assemblyKey == null) {
				return false;
			}

			// Byte-by-byte comparison; keys of different lengths fail without looping.
			if (bkey.Length != assemblyKey.Length) {
				return false;
			}

			for (int i = 0; i < bkey.Length; i++) {
				if (bkey[i] != assemblyKey[i]) {
					return false;
				}
			}

			// Returned boxed as object; the caller tests it with "is bool" before unboxing.
			return true;
		}

		/// <summary>
		/// Check if the design DLL is found signed with the public key of this assembly
		/// </summary>
		/// <returns>true, if found</returns>
		internal static bool VerifyDevelopmentLicense()
		{
			Assembly assembly;
			Assembly currentAssembly = Assembly.GetExecutingAssembly();
			bool devLicense = true;
			try {
				string cysarenDllPath = null;
				// HKLM is tried first, and HKCU only when the machine key is absent.
				RegistryKey targetKey = Registry.LocalMachine.OpenSubKey(c_RegKeyShellBrowser);

				// old version saved in wrong key:
				if (targetKey == null) {
					targetKey = Registry.CurrentUser.OpenSubKey(c_RegKeyShellBrowser);
				}

				string regPath = null;
				if (targetKey != null) {
					regPath = targetKey.GetValue(c_RegValueAppPath) as string;
					targetKey.Close();
				}
				// A missing registry key or a non-string AppPath value falls back to the folder of
				// this assembly.
				if (regPath != null) {
					cysarenDllPath = regPath + Path.DirectorySeparatorChar + c_CysarenBinDir;
				} else {
					// Maybe we are in the application path and have access to the library
					cysarenDllPath = Path.GetDirectoryName(currentAssembly.Location);
				}

				// Load CysarenDesign.dll, with "CysarenDesign.CysarenDesign" included
				assembly = Assembly.LoadFile(cysarenDllPath + Path.DirectorySeparatorChar + c_CysarenDesignDll);

				// A design DLL without this assembly's public key is loaded but not kept, and the
				// licence check fails.
				object result = VerifyPublicKey(assembly.GetName().GetPublicKey());
				if (result is bool) {
					if ((bool)result) {
						devLicense = false;
						m_DesignAssembly = assembly;
					}
				}
			} catch (Exception) {
				// Any failure (registry access, missing file, bad image) is reported as no
				// development licence.
				devLicense = true;
			}
			// devLicense holds the inverse of the result: true here means no licence was found.
			return !devLicense;
		}
	}
}

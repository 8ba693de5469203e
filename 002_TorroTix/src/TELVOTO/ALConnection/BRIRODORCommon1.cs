using System;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using Autodesk.Revit.DB;
using Microsoft.Win32;

namespace MOArch.BRIRODORCommon1
{
	/// <summary>
	/// KR MOArch's copy of the BRIRODORCommon web service proxy (the address is the one of CalreRen's proxy:
	/// BRIRODOR_SERVICE_URL, else this machine) with the local helpers that the free-use SMS screen calls:
	/// the document path, the phone number, the machine's ids, the profile settings and the request key.
	/// </summary>
	public partial class BRIRODORCommon : CalreRen.BRIRODORCommon.BRIRODORCommon
	{
		private const string ProfileKey = @"Software\KR MOArch\NorviRen";

		/// <summary>
		/// The SMS send address: BRIRODOR_SMS_URL, else this machine.
		/// </summary>
		public static string SmsUrl
		{
			get
			{
				string url = Environment.GetEnvironmentVariable("BRIRODOR_SMS_URL");
				return string.IsNullOrEmpty(url) ? "http://localhost/auth/send.php" : url;
			}
		}

		/// <summary>
		/// The saved path of the document; "" for a document that was never saved.
		/// </summary>
		public string GetDocumentPath(Document doc)
		{
			return doc.PathName ?? "";
		}

		/// <summary>
		/// The phone number with its digits only ("010-1234 5678" gives "01012345678").
		/// </summary>
		public string CheckPhoneNumber(string cellphone)
		{
			return new string(cellphone.Where(char.IsDigit).ToArray());
		}

		public string GetComputerName()
		{
			return Environment.MachineName;
		}

		public string GetComputerCPUID()
		{
			return ReadWmi("Win32_Processor", "ProcessorId");
		}

		public string GetComputerDRIVEID()
		{
			return ReadWmi("Win32_DiskDrive", "SerialNumber");
		}

		public string GetBaseBoardProductComputer()
		{
			return ReadWmi("Win32_BaseBoard", "Product");
		}

		public string GetBaseBoardSerialComputer()
		{
			return ReadWmi("Win32_BaseBoard", "SerialNumber");
		}

		private static string ReadWmi(string wmiClass, string property)
		{
			using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + property + " FROM " + wmiClass))
			{
				foreach (ManagementObject item in searcher.Get())
				{
					return Convert.ToString(item[property]).Trim();
				}
			}
			return "";
		}

		public static string SetURLEncode(string text)
		{
			return Uri.EscapeDataString(text);
		}

		/// <summary>
		/// The request key is kept hidden by KR MOArch and is not decoded here: there is none.
		/// </summary>
		public static string GetURLKey()
		{
			return "";
		}

		/// <summary>
		/// The name of the request header that carries the hash.
		/// </summary>
		public static string GetHashKeyURL()
		{
			return "HashKey";
		}

		/// <summary>
		/// SHA-256 (hex) of the key, the computer name and the hardware ids.
		/// </summary>
		public static string GetHashKey(string key, string computerName, string hardwareId)
		{
			using (SHA256 sha = SHA256.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(key + computerName + hardwareId));
				return string.Concat(hash.Select(b => b.ToString("x2")));
			}
		}

		/// <summary>
		/// A value that the SMS service left in the profile (remaining count, state, latest auth time).
		/// </summary>
		public static string GetHashKeyValue(string name)
		{
			return CheckProfileSetting(name);
		}

		public static void SetProfileSetting(string name, string value)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ProfileKey))
			{
				key.SetValue(name, value);
			}
		}

		/// <summary>
		/// The saved value, "" when there is none.
		/// </summary>
		public static string CheckProfileSetting(string name)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ProfileKey))
			{
				return key == null ? "" : Convert.ToString(key.GetValue(name, ""));
			}
		}
	}
}

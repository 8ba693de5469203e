/*
 * Encrypts strings with DES under a key and IV held as strings, writing the ciphertext as
 * uppercase hex, and decrypts such hex back to text. Encrypt and Decrypt use the current key and
 * IV, which the constructors and the write-only Key and IV properties set. ValidateString compares
 * a decrypted value with an expected one, ignoring case.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
namespace CalreRen
{
	public class Security
	{
		private string _Key = "YOURKEY8";

		private string _IV = "YOUR_IV8";

		public string Key
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				this._Key = value;
			}
		}

		public string IV
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				this._IV = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Security()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Security(string newKey, string newIV)
		{
			this._Key = newKey;
			this._IV = newIV;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Encrypt(string value)
		{
			string result = this.Encrypt(value, this._Key, this._IV);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Decrypt(string value)
		{
			string result = this.Decrypt(value, this._Key, this._IV);
			return result;
		}

		/// <summary>
		/// 加密方法<para/>
		/// </summary>
		/// <param name="pToEncrypt">要加密的字符串</param>
		/// <param name="sKey">关键字</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string Encrypt(string pToEncrypt, string sKey, string sIV)
		{
			StringBuilder stringBuilder = new StringBuilder();
			DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
			byte[] bytes = System.Text.Encoding.Default.GetBytes(pToEncrypt);
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			// DES needs an 8-byte key and an 8-byte IV, so sKey and sIV must encode to exactly 8
			// bytes each.
			byte[] key = System.Text.Encoding.Default.GetBytes(sKey);
			byte[] iV = System.Text.Encoding.Default.GetBytes(sIV);
			CryptoStream cryptoStream = new CryptoStream(memoryStream, dESCryptoServiceProvider.CreateEncryptor(key, iV), CryptoStreamMode.Write);
			cryptoStream.Write(bytes, 0, bytes.Length);
			cryptoStream.FlushFinalBlock();
			byte[] array = memoryStream.ToArray();
			byte[] array2 = array;
			// Each cipher byte becomes two uppercase hex digits. With DES's 8-byte blocks and
			// default padding, a 5-byte input gives 8 cipher bytes and 16 characters, and an
			// 8-byte input gives 16 bytes and 32 characters.
			for (int i = 0; i < array2.Length; i++) {
				byte b = array2[i];
				stringBuilder.AppendFormat("{0:X2}", b);
			}
			string result = stringBuilder.ToString();
			return result;
		}

		/// <summary>
		/// 解密方法<para/>
		/// </summary>
		/// <param name="pToDecrypt">要解密的字符串</param>
		/// <param name="sKey">关键字，要和加密时相同</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string Decrypt(string pToDecrypt, string sKey, string sIV)
		{
			DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
			byte[] array = new byte[pToDecrypt.Length / 2];
			int num;
			int num2;
			// Parses the hex two characters at a time into bytes. A trailing odd character is
			// ignored, and a non-hex pair throws from Convert.ToInt32.
			for (int i = 0; i < pToDecrypt.Length / 2; i = num2 + 1) {
				num = System.Convert.ToInt32(pToDecrypt.Substring(i * 2, 2), 16);
				array[i] = (byte)num;
				num2 = i;
			}
			byte[] key = System.Text.Encoding.ASCII.GetBytes(sKey);
			byte[] iV = System.Text.Encoding.ASCII.GetBytes(sIV);
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, dESCryptoServiceProvider.CreateDecryptor(key, iV), CryptoStreamMode.Write);
			cryptoStream.Write(array, 0, array.Length);
			cryptoStream.FlushFinalBlock();
			// The decrypted bytes are read back with Encoding.Default, the same encoding Encrypt
			// used for the plain text.
			string @string = System.Text.Encoding.Default.GetString(memoryStream.ToArray());
			return @string;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ValidateString(string EnString, string FoString)
		{
			string value = this.Decrypt(EnString);
			// The comparison ignores case, and exceptions from decrypting malformed input are not
			// caught here.
			bool result = string.Compare(value, FoString, true) == 0;
			return result;
		}
	}
}

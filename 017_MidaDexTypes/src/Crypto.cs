using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace MidaDex.Types
{
	/// <summary>
	/// Provides methods that can encrypt and decrypt plain text using a key phrase (Rijndael algorithm).
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public abstract class Crypto
	{

		// !!! DO NOT CHANGE !!!
		private const string IV = "7884FB86-6D6E-4E2B-87EA-F46ADE9EEAAB";
		// !!! DO NOT CHANGE !!!

		///<summary>
		/// Encrypts plaintext using the Rijndael algorithm and a passphrase.
		///</summary>
		///<param name="plaintext">Plaintext String.</param>
		///<param name="key">String with phrase that will be used to encrypt plaintext.</param>
		///<returns>Encrypted plaintext as a Hex string.</returns>
		public static string Encrypt(string plaintext, string key)
		{
			// Empty input is rejected the same way as null, with ArgumentNullException.
			if(plaintext == null || plaintext.Length == 0) throw new ArgumentNullException("plaintext", "plaintext cannot be blank.");
			if(key == null || key.Length == 0) throw new ArgumentNullException("key", "key cannot be blank.");
			
			byte [] binaryPlain = Encoding.UTF8.GetBytes(plaintext);

			RijndaelManaged r = new RijndaelManaged();
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			// Key and IV are both 16-byte MD5 hashes. Decrypt must derive them exactly the same
			// way, or existing hex strings will no longer decrypt.
			r.Key = md5.ComputeHash(Encoding.ASCII.GetBytes(key));
			r.IV  = md5.ComputeHash(Encoding.ASCII.GetBytes(IV));
			r.Mode = CipherMode.CBC;
			MemoryStream memoryStream = new MemoryStream();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, r.CreateEncryptor(), CryptoStreamMode.Write);
			try
			{
				cryptoStream.Write(binaryPlain, 0, binaryPlain.Length);
				// FlushFinalBlock writes the padding of the last block; without it the output is
				// cut short and cannot be decrypted.
				cryptoStream.FlushFinalBlock();	
			}
			finally
			{
				cryptoStream.Close();
				memoryStream.Close();
				md5.Clear();
				r.Clear();
			}
			// MemoryStream.ToArray still works after Close, so reading the bytes after the finally
			// block is valid.
			byte[] encryptedBytes = memoryStream.ToArray();
			StringBuilder encryptedText = new StringBuilder();
			// Encode the cipher as Hex to make it easily Web transport capable.
			foreach(byte b in encryptedBytes)
			{
				// Two upper-case hex digits per byte. Example: 32 cipher bytes become 64
				// characters.
				encryptedText.AppendFormat(@"{0:X2}", b);
			}
			return encryptedText.ToString();
		}

		///<summary>
		/// Decrypts encrypted text using the Rijndael algorithm and a passphrase.
		///</summary>
		///<param name="encryptedText">Hex encoded string.</param>
		///<param name="key">String with phrase that was used to encrypt plaintext.</param>
		///<returns>Decrypted plaintext.</returns>
		public static string Decrypt(string encryptedText, string key)
		{
			if(encryptedText == null || encryptedText.Length == 0) throw new ArgumentNullException("encryptedText", "encryptedText cannot be blank.");
			if(key == null || key.Length == 0) throw new ArgumentNullException("key", "key cannot be blank.");

			try
			{
				RijndaelManaged r = new RijndaelManaged();
				MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
				r.Key = md5.ComputeHash(Encoding.ASCII.GetBytes(key));
				r.IV  = md5.ComputeHash(Encoding.ASCII.GetBytes(IV));
				r.Mode = CipherMode.CBC;
				// Integer division means an odd trailing character is ignored. Example: "0A1"
				// yields one byte.
				byte [] binaryEncrypted = new byte[encryptedText.Length / 2];
				// Convert Hex encoded string to byte array.
				for(int n = 0; n <= encryptedText.Length / 2 - 1; n++)
				{
					string hex = encryptedText.Substring(n * 2, 2);
					int intVal = Convert.ToInt32(hex, 16);
					byte b = Convert.ToByte(intVal);
					binaryEncrypted[n] = b;
				}				

				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, r.CreateDecryptor(), CryptoStreamMode.Write);
				try
				{
					cryptoStream.Write(binaryEncrypted, 0, binaryEncrypted.Length);
					cryptoStream.FlushFinalBlock();	
				}
				finally
				{
					cryptoStream.Close();
					memoryStream.Close();
					md5.Clear();
					r.Clear();
				}
				byte [] decryptedPointer = memoryStream.ToArray();
				return Encoding.UTF8.GetString(decryptedPointer);
			}
			catch(Exception ex)
			{
				// Every failure is rethrown with this one message, including bad hex, a wrong key
				// and bad padding; the cause stays in InnerException.
				throw new Exception("Unable to decrypt, encryptedText may be incomplete or the key may be invalid.", ex);
			}
		}
	}
}

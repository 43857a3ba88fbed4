/*
 * Encrypts and decrypts strings with Rijndael in CBC mode, using a 256-bit block, zero padding and
 * the fixed key and IV from NpAddrController, and carries the ciphertext as Base64 text.
 * NpLaunchProcess uses this pair to store the uuid and userId in PlayerPrefs. It relies on
 * decryption returning string.Empty for a missing or unreadable value.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

using UnityEngine;

class NpAesController {
	public static string EncryptRJ256(string textToEncrypt){
		string PASSWORD_HASH = NpAddrController.AES_KEY;
		string SALT_KEY = NpAddrController.AES_IV;

		string VIKey = SALT_KEY;
		string plainText = textToEncrypt;
		
		RijndaelManaged RijndaelCipher = new RijndaelManaged();
		// Zero padding fills the last 32-byte block with zero bytes. A 5-byte input therefore
		// becomes 32 bytes of ciphertext and 44 Base64 characters, and DecryptRJ256 strips the
		// zeros again.
		RijndaelCipher.Padding = PaddingMode.Zeros;
		RijndaelCipher.Mode = CipherMode.CBC;
		RijndaelCipher.KeySize = 0x100;
		RijndaelCipher.BlockSize = 0x100;
		
		byte[] encrypted;
		byte[] PlainText;
		byte[] KeyBytes = new Byte[0];
		byte[] InitialVectorBytes = new Byte[0];

		KeyBytes = Encoding.UTF8.GetBytes(PASSWORD_HASH);
	    InitialVectorBytes = Encoding.UTF8.GetBytes(VIKey);
		
	    // CreateEncryptor throws if the key or IV bytes do not match the 256-bit sizes set above.
	    ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(KeyBytes, InitialVectorBytes);
	    MemoryStream memoryStream = new MemoryStream();
	    CryptoStream cryptoStream = new CryptoStream(memoryStream, Encryptor, CryptoStreamMode.Write);
	    PlainText = Encoding.UTF8.GetBytes(plainText);
	    cryptoStream.Write(PlainText, 0, PlainText.Length);
	    cryptoStream.FlushFinalBlock();
	    encrypted = memoryStream.ToArray();
		
		return Convert.ToBase64String(encrypted);
	}
	
	
	public static string DecryptRJ256(string textToDecrypt){
		try
		{
			string PASSWORD_HASH = NpAddrController.AES_KEY;
			string SALT_KEY = NpAddrController.AES_IV;
			
			string VIKey = SALT_KEY;
			string encryptedText = textToDecrypt;
			
			RijndaelManaged RijndaelCipher = new RijndaelManaged();
			RijndaelCipher.Padding = PaddingMode.Zeros;
			RijndaelCipher.Mode = CipherMode.CBC;
			RijndaelCipher.KeySize = 0x100;
			RijndaelCipher.BlockSize = 0x100;

			byte[] EncryptedData = new byte[0];
			byte[] KeyBytes = new Byte[0];
			byte[] InitialVectorBytes = new Byte[0];
			
			KeyBytes = Encoding.UTF8.GetBytes(PASSWORD_HASH);
		    InitialVectorBytes = Encoding.UTF8.GetBytes(VIKey);
			
		    ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(KeyBytes, InitialVectorBytes);
		    
		    byte[] cipherText = Convert.FromBase64String (encryptedText);
		    // The buffer is as long as the ciphertext, which with zero padding is never shorter
		    // than the plaintext, and the unused tail bytes stay zero.
		    byte[] plainText = new byte[cipherText.Length];

		    MemoryStream memoryStream = new MemoryStream(cipherText);
			CryptoStream cryptoStream = new CryptoStream(memoryStream, Decryptor, CryptoStreamMode.Read);
		    cryptoStream.Read(plainText, 0, plainText.Length);
			
			// Trimming '\0' removes the padding and any unfilled buffer bytes. It would also drop
			// zero characters that really were at either end of the text.
			return Encoding.UTF8.GetString(plainText).Trim(new char[]{'\0'});
		}
		catch(Exception)
		{
			NpDebugLogController.Log("decrypt failed:"+textToDecrypt);
			return string.Empty;
		}
		
	}
}

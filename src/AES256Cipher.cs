/*
 * Encrypts text to Base64 and back with AES-256, CBC mode and PKCS7 padding. Both methods
 * configure the cipher the same way from the shared key and a constant 16-byte IV, so only text
 * encrypted with matching settings decrypts.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.IO;
using System;

public class AES256Cipher : ClassSingleton<AES256Cipher>{	
	
	/// <summary>
	/// Its UTF-8 bytes form the key, so it must encode to exactly 32 bytes.
	/// </summary>
	private static string XMLSecurityKey = "YOUR_32_CHARACTER_AES_KEY_HERE__";  //무조건 32 글자, 암호화 복호화 암호키는 같은거로 사용해야한다.
	
	public AES256Cipher(){}
	
	//암호화할때
	public string AES_encrypt(string Input)
	{
		RijndaelManaged aes = new RijndaelManaged();
		aes.KeySize = 256;
		aes.BlockSize = 128;
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = System.Text.Encoding.UTF8.GetBytes(XMLSecurityKey);
		aes.IV = new byte[16];	
		var encrypt = aes.CreateEncryptor(aes.Key, aes.IV);
		byte[] xBuff = null;
		using (MemoryStream ms = new MemoryStream())
		{       
			using (CryptoStream cs = new CryptoStream(ms, encrypt, CryptoStreamMode.Write))
			{
				byte[] xXml = System.Text.Encoding.UTF8.GetBytes(Input);
				cs.Write(xXml, 0, xXml.Length);
			}
			// Read only after the CryptoStream closes and flushes the padded last block: a 5-byte
			// input becomes 16 bytes, or 24 Base64 characters.
			xBuff = ms.ToArray();
		}  
		String Output = Convert.ToBase64String(xBuff); 
		return Output;
	}

	//복호화할때
	public string AES_decrypt(string Input)
	{
		RijndaelManaged aes = new RijndaelManaged();
		aes.KeySize = 256;
		aes.BlockSize = 128;
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = System.Text.Encoding.UTF8.GetBytes(XMLSecurityKey);
		aes.IV = new byte[16];
		var decrypt = aes.CreateDecryptor();
		byte[] xBuff = null;
		using (MemoryStream ms = new MemoryStream())
		{
			using (CryptoStream cs = new CryptoStream(ms, decrypt, CryptoStreamMode.Write))
			{
				byte[] xXml = Convert.FromBase64String(Input);
				cs.Write(xXml, 0, xXml.Length); 
			}
			// A wrong key or damaged data normally throws at the padding check as the CryptoStream
			// closes.
			xBuff = ms.ToArray();
		}
		String Output = System.Text.Encoding.UTF8.GetString(xBuff);
		return Output;
	}
	
	
}

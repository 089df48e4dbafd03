/*
 * Encrypts and decrypts player-prefs data as byte arrays with Rijndael in CBC mode, ISO 10126
 * padding and 256-bit block and key sizes. Each call builds a fresh cipher from the stored
 * strings: the key is Base64-decoded and the IV is the string's UTF-8 bytes, so both must yield 32
 * bytes. Encryption streams the input into a MemoryStream; decryption reads into a buffer the
 * length of the ciphertext and shrinks it to the bytes returned.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal class CryptoPlayerPrefs : CryptoBase
{
	protected string key;
	protected string iv;
	protected const int BlockSize = 256;
	protected const int KeySize = 256;

	public CryptoPlayerPrefs(string key, string iv)
    {
        this.key = key;
        this.iv = iv;
    }

	public override byte[] Encrypt(byte[] dataBytes) 
	{
		RijndaelManaged rijndaelManaged = new RijndaelManaged ();
		rijndaelManaged.Padding = PaddingMode.ISO10126;
		rijndaelManaged.Mode = CipherMode.CBC;
		rijndaelManaged.KeySize = KeySize;
		rijndaelManaged.BlockSize = BlockSize;

		byte[] key = new byte[0];
		byte[] iv = new byte[0];
        key = Convert.FromBase64String(this.key);
        iv = Encoding.UTF8.GetBytes (this.iv);
        ICryptoTransform ict = rijndaelManaged.CreateEncryptor (key, iv);

		MemoryStream ms = new MemoryStream ();
		CryptoStream cs = new CryptoStream (ms, ict, CryptoStreamMode.Write);

		byte[] bt = dataBytes;
		cs.Write (bt, 0, bt.Length);
		// Required to emit the final padded block into ms before reading the result.
		cs.FlushFinalBlock ();

		byte[] result = ms.ToArray ();

		return result;
	}

	public override byte[] Decrypt(byte[] dataBytes) 
    {
		RijndaelManaged rijndaelManaged = new RijndaelManaged ();
		rijndaelManaged.Padding = PaddingMode.ISO10126;
		rijndaelManaged.Mode = CipherMode.CBC;
		rijndaelManaged.KeySize = KeySize;
		rijndaelManaged.BlockSize = BlockSize;

		byte[] key = new byte[0];
		byte[] iv = new byte[0];
		key = Convert.FromBase64String (this.key);
		iv = Encoding.UTF8.GetBytes (this.iv);
		ICryptoTransform ict = rijndaelManaged.CreateDecryptor (key, iv);

		byte[] bt = dataBytes;
		byte[] result = new byte[bt.Length];

		MemoryStream ms = new MemoryStream (bt);
		CryptoStream cs = new CryptoStream (ms, ict, CryptoStreamMode.Read);
		// Padding only adds bytes during encryption, so the plaintext never exceeds the ciphertext
		// length and the buffer is large enough.
		int length = cs.Read (result, 0, result.Length);
		Array.Resize (ref result, length);

		return result;
	}
}

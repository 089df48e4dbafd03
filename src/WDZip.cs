/*
 * Provides static helpers that hash strings with MD5 and encrypt or decrypt strings with Triple
 * DES or AES, creating a new algorithm object from the caller's key on each call. Each Encrypt
 * method turns UTF-8 text into Base64 ciphertext and its matching Decrypt method reverses that
 * exactly, so a value must be decrypted with the same algorithm and key that encrypted it. The
 * component also records itself as the singleton instance when Unity starts it.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public class WDZip : Singleton<WDZip>
{
    private void Start()
    {
        Singleton<WDZip>.instance = this;
    }

    // for quest naming
    public static byte[] GetMD5HashByte(string source)
    {		
		// ASCII encoding replaces characters outside 0..127 with a question mark, so strings
		// differing only in such characters produce the same hash.
		byte[] data = System.Text.Encoding.ASCII.GetBytes(source);
		
		System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
		byte[] hash = md5.ComputeHash(data);

        return hash;
    }

    public static string GetMD5HashString(string source)
    {
        byte[] data = System.Text.Encoding.ASCII.GetBytes(source);

        System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
        byte[] hash = md5.ComputeHash(data);

        StringBuilder sBuilder = new StringBuilder();

        // Loop through each byte of the hashed data 
        // and format each one as a hexadecimal string.
        for (int i = 0; i < hash.Length; i++)
        {
            // The x2 format gives two lowercase hex digits per byte, turning the 16-byte MD5 hash
            // into a 32-character string.
            sBuilder.Append(hash[i].ToString("x2"));
        }

        return sBuilder.ToString();
    }

    // This code is for save data.
    // Dev Key value is defined in 'WDVersion.cs'.
    public static string Encrypt_TripleDES(String value, byte[] hashkey)
    {
        // 바이트배열로 변환.
        byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(value);

        // 알고리즘 생성.
        TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
        // Triple DES accepts a 16- or 24-byte key; the setter throws for other lengths.
        tdes.Key = hashkey;
        // ECB uses no initialisation vector, so decryption needs only the same key.
        tdes.Mode = CipherMode.ECB;

        ICryptoTransform cTransform = tdes.CreateEncryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

        String result = Convert.ToBase64String(resultArray, 0, resultArray.Length);

        return result;
    }

    public static string Decrypt_TripleDES(String value, byte[] hashkey)
    {
        // 바이트배열로 변환
        byte[] toDecryptArray = Convert.FromBase64String(value);

        // 알고리즘 생성.
        TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
        tdes.Key = hashkey;
        tdes.Mode = CipherMode.ECB;

        ICryptoTransform cTransform = tdes.CreateDecryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);

        String result = UTF8Encoding.UTF8.GetString(resultArray);

        return result;
    }

    public static String Encrypt_AES(String toEncrypt, byte[] keyArray)
    {
        byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);
        
        RijndaelManaged rDel = new RijndaelManaged();
        // Key length selects AES-128, 192 or 256 (16, 24 or 32 bytes); the block size stays at the
        // 128-bit default.
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        // PKCS7 always adds padding: a 5-byte input becomes one 16-byte block and a 16-byte input
        // becomes two, giving Base64 output of 24 or 44 characters.
        rDel.Padding = PaddingMode.PKCS7;
        
        ICryptoTransform cTransform = rDel.CreateEncryptor();
        
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    public static String Decrypt_AES(String toDecrypt, byte[] keyArray)
    {
        byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);
        
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
        
        ICryptoTransform cTransform = rDel.CreateDecryptor();
        
        // A wrong key or damaged data usually fails the PKCS7 padding check here and throws
        // CryptographicException.
        byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);		
        
        return Encoding.UTF8.GetString(resultArray);
    }
}

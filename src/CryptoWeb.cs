/*
 * Encrypts and decrypts bytes and JSON dictionaries under a two-level key. CreatePassphrase makes
 * a random 256-bit Rijndael key, wraps it with password-based RC4 under the encryption password
 * and a random salt, and returns salt plus wrapped key as Base64. SetPassphrase stores that blob.
 * Encrypt and Decrypt each unwrap it through loadKey with their own password, then run Rijndael
 * CBC with a random IV placed before the ciphertext.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Agreement;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using JsonFx.Json;

/// <summary>
/// Cryptoのweb用ラッパークラス。
/// </summary>
public class CryptoWeb : CryptoBase
{
	/// <summary>
	/// Supplies the generated key, salts and IVs.
	/// </summary>
	private SecureRandom m_Rand;
	private string m_EncPasswd;
	private string m_DecPasswd;
	/// <summary>
	/// Decoded blob: 8 salt bytes, then the wrapped key. Encrypt and Decrypt throw while it is
	/// null.
	/// </summary>
	private byte[] m_Passphrase;
	private static int ITERATION_COUNT = 1000;
	private static string ALGORITHM = "PBEWITHSHA1AND128BITRC4";

	/// <summary>
	/// データを暗号化・復号するためのパスフレーズを設定する。
	/// </summary>
	/// <param name='passphrase'>使用するパスフレーズ。</param>
	public virtual	void	SetPassphrase(string passphrase)
	{
		// Invalid Base64 throws FormatException. The result replaces the blob used by later
		// Encrypt and Decrypt calls.
		m_Passphrase	=	Convert.FromBase64String(passphrase);
	}
	/**
	 *	使用するパスワードと乱数を設定する
	 */
	public CryptoWeb(string encPasswd, string decPasswd, SecureRandom rand)
	{
		m_EncPasswd	=	encPasswd;
		m_DecPasswd	=	decPasswd;
		m_Rand		=	rand;
	}
	/// <summary>
	/// データを暗号化するためのパスフレーズを生成する。
	/// （後でデータを複合するときに使用します。）
	/// </summary>
	/// <returns>
	/// データを暗号化するパスフレーズ。
	/// </returns>
	public virtual	string	CreatePassphrase()
	{
		// KeyParameter
		CipherKeyGenerator keyGenerator = GeneratorUtilities.GetKeyGenerator("Rijndael");
		// Strength 256 gives a 32-byte key for the Rijndael CBC cipher in Encrypt and Decrypt.
		keyGenerator.Init(new KeyGenerationParameters(m_Rand, 256));
		byte[] binKey = keyGenerator.GenerateKey();
		// Salt
		byte[] binSalt = new byte[8];
		m_Rand.NextBytes(binSalt);
		bool forEncryption = true;
		// パラメータ生成
		Asn1Encodable algParams = PbeUtilities.GenerateAlgorithmParameters(ALGORITHM, binSalt, ITERATION_COUNT);
		// パスワード
		ICipherParameters cipherParams = PbeUtilities.GenerateCipherParameters(ALGORITHM, m_EncPasswd.ToCharArray(), algParams);
		// 暗号化
		IBufferedCipher cipher = CipherUtilities.GetCipher(ALGORITHM);
		cipher.Init(forEncryption, cipherParams);
		// RC4 is a stream cipher, so the wrapped key stays 32 bytes. With the 8-byte salt the blob
		// is 40 bytes, or 56 Base64 characters.
		byte[] encrypted = cipher.DoFinal(binKey);
		// バイナリデータ作成
		byte[] retorno = new byte[binSalt.Length + encrypted.Length];
		Array.Copy(binSalt, 0, retorno, 0, binSalt.Length);
		Array.Copy(encrypted, 0, retorno, binSalt.Length, encrypted.Length);
		// BASE64にエンコード
		string result = Convert.ToBase64String(retorno);
		return result;
	}
	#region Public.
	/// <summary>
	///　dataBytesを復号する
	/// </summary>
	public override	byte[] Decrypt(byte[] dataBytes)
	{
		if (null == this.m_Passphrase)
		{
			throw new Exception("passphrase is null.");
		}
		// 鍵をつくる
		KeyParameter key = loadKey(this.m_Passphrase, this.m_DecPasswd.ToCharArray());
		// バイナリデータ
		byte[] iv = new byte[16];
		// Input follows Encrypt's layout: a 16-byte IV, then the ciphertext. Fewer than 16 bytes
		// gives a negative length and throws.
		byte[] constants = new byte[dataBytes.Length - iv.Length];
		Array.Copy(dataBytes, 0, iv, 0, iv.Length);
		Array.Copy(dataBytes, iv.Length, constants, 0, constants.Length);
		
		// Secretキーで復号
		var cipher	= CipherUtilities.GetCipher("Rijndael/CBC/PKCS5Padding");
		// The key matches Encrypt's only when m_DecPasswd equals the password the blob was wrapped
		// with. RC4 unwrapping raises no error, so a mismatch surfaces only here, as a padding
		// failure or garbage.
		cipher.Init(false, new ParametersWithIV(key, iv));
		var ret	= cipher.DoFinal(constants);
		return ret;
	}
	
	/// <summary>
	///	passphraseを利用して、dataBytesを暗号化する。
	///	先にSetPassphraseでパスフレーズが必要です。
	/// </summary>
	/// <returns>
	/// 暗号化されたデータ。
	/// </returns>
	public override byte[]	Encrypt( byte[] dataBytes)
	{
		if (null == this.m_Passphrase)
		{
			throw new Exception("passphrase is null.");
		}
		// 鍵をつくる
		KeyParameter key = loadKey(this.m_Passphrase, this.m_EncPasswd.ToCharArray());
		IBufferedCipher cipher = CipherUtilities.GetCipher("Rijndael/CBC/PKCS5Padding");
		// 初期化ベクトルの作成（16byte）
		byte[]	iv = new byte[16];
		// A fresh IV per call makes equal inputs encrypt differently. Decrypt reads it back from
		// the first 16 bytes.
		this.m_Rand.NextBytes(iv);
		// 暗号化
		cipher.Init(true, new ParametersWithIV(key, iv));
		// PKCS5 padding adds 1 to 16 bytes up to a whole block: 20 input bytes give 32, so the
		// result is 48 bytes.
		byte[] encrypted = cipher.DoFinal(dataBytes);
		// 初期化ベクトル +　暗号化されたデータ
		byte[] retorno = new byte[iv.Length + encrypted.Length];
		Array.Copy(iv, 0, retorno, 0, iv.Length);
		Array.Copy(encrypted, 0, retorno, iv.Length, encrypted.Length);
		// 暗号化されたデータを返す
		return retorno;
	}
	/// <summary>
	/// passphraseを利用して、dataを暗号化する。
	/// </summary>
	/// <returns>
	/// 暗号化されたBASE64エンコードされたデータ。
	/// </returns>
	public virtual	string	EncryptWithJson(string passphrase, IDictionary<string, object> data)
	{
		if (data.Count < 0)
		{
			return null;
		}
		// JSON文字列作成
		SetPassphrase(passphrase);
		// The passphrase stays stored on the instance for later calls.
		string	jsonString = JsonWriter.Serialize(data);
		byte[] dataBytes = Encrypt(System.Text.Encoding.UTF8.GetBytes(jsonString));
		return Convert.ToBase64String(dataBytes);
	}
	/// <summary>
	/// passphraseを利用して、BASE64エンコードされたdataを復号する。
	/// </summary>
	/// <returns>
	/// 復号されたデータ。
	/// </returns>
	public virtual	IDictionary<string, object>	DecryptWithJson(string passphrase, object data)
	{
		if (null == data)
		{
			return null;
		}
		SetPassphrase(passphrase);
		// The ToString text must be the Base64 made by EncryptWithJson.
		byte[] dataBytes = Convert.FromBase64String(data.ToString());
		byte[] retorno = Decrypt(dataBytes);
		string	jsonString = System.Text.Encoding.UTF8.GetString(retorno);
		return JsonReader.Deserialize<Dictionary<string, object>>(jsonString);
	}
	#endregion Public.
	#region Private.
	/// <summary>
	/// passphraseから鍵を作る。
	/// </summary>
	private KeyParameter	loadKey( byte[] passphrase, char[] password)
	{
		// 塩
		byte[] salt = new byte[8];
		// Splits the blob from CreatePassphrase. A blob under 8 bytes makes Array.Copy throw.
		Array.Copy(passphrase, 0, salt, 0, salt.Length);
		int lengthC = passphrase.Length - salt.Length;
		byte[] constants = new byte[lengthC];
		Array.Copy(passphrase, salt.Length, constants, 0, lengthC);
		
		// アルゴリズムパラメーター生成
		Asn1Encodable algParams = PbeUtilities.GenerateAlgorithmParameters(ALGORITHM, salt, ITERATION_COUNT);
		// パスフレーズ
		ICipherParameters cipherParams = PbeUtilities.GenerateCipherParameters(ALGORITHM, password, algParams);
		// 暗号化オブジェクトを作る
		IBufferedCipher cipher = CipherUtilities.GetCipher(ALGORITHM);
		// The same algorithm, salt, count and password as CreatePassphrase recover the 32-byte
		// key.
		cipher.Init(false, cipherParams);
		// 復号
		byte[] keyBytes = cipher.DoFinal(constants);
		return	new KeyParameter(keyBytes);
	}
	#endregion Private.
}

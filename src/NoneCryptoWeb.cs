using UnityEngine;
using System.Collections.Generic;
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
/// 暗号化を行わないCryptoのweb用ラッパークラス。
/// </summary>
public class NoneCryptoWeb : CryptoWeb
{
	public NoneCryptoWeb() : base(string.Empty, string.Empty, null)
	{
	}
	/// <summary>
	/// 何もしない。
	/// </summary>
	public override void 	SetPassphrase(string passphrase)
	{
	}
	/// <summary>
	/// 固定のパスフレーズを返す。
	/// </summary>
	/// <returns>
	/// 非暗号化モードを示す文字列。
	/// </returns>
	public override string	CreatePassphrase()
	{
		return "None Secure Mode";
	}
	/// <summary>
	///	dataBytesをそのまま返す。
	/// </summary>
	/// <returns>
	/// 渡されたデータ。
	/// </returns>
	public override byte[]	Encrypt( byte[] dataBytes)
	{
		return dataBytes;
	}
	/// <summary>
	///　dataBytesをそのまま返す。
	/// </summary>
	public override	byte[] Decrypt( byte[] dataBytes)
	{
		return dataBytes;
	}
	/// <summary>
	/// dataをJSON文字列にする。
	/// </summary>
	/// <returns>
	/// JSON文字列。
	/// </returns>
	public override	string	EncryptWithJson(string passphrase, IDictionary<string, object> data)
	{
		// JSON文字列作成
		return JsonWriter.Serialize(data);
	}
	/// <summary>
	/// dataを辞書として返す。
	/// </summary>
	/// <returns>
	/// dataが辞書でなければnull。
	/// </returns>
	public override	IDictionary<string, object>	DecryptWithJson(string passphrase, object data)
	{
		var retorno	= data as IDictionary<string, object>;
		return retorno;
	}
}

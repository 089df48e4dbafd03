/// <summary>
/// Creates the ciphers for asset bundles, player prefs and web traffic. The first two accept key
/// and IV strings as optional arguments with built-in defaults. The web cipher instead derives its
/// key and IV by passing stored values through CommonUtil.EncryptDecrypt, and also receives
/// WebClient's random source.
/// </summary>
public class CryptoFactory {
    public static CryptoBase createCryptoForAssetBundle(string key = "1Jf679BRomzbEO/Mu8y6NSKdROW1wCS1N/zCnDxP/c0=", string iv = "XL2wlbr6LcY4t5Bvc5jbMftcYNdAlXlU")
	{
		return new CryptoAssetBundle(key, iv);
    }

    public static CryptoBase createCryptoForPlayerPrefs(string key = "cdXaUZ4vgh41+rniegdRrsA2CO2ZAW9bzTn769QGpSQ=", string iv = "dalBVUzT3K3haIZldC6Byr5e6E0GYmuR")
    {
        return new CryptoPlayerPrefs(key, iv);
    }

    public static CryptoWeb createCryptoForWeb()
    {
        // Set Key, IV
        return new CryptoWeb(CommonUtil.EncryptDecrypt(CommonUtil.KEY_WEB, 4, false), CommonUtil.EncryptDecrypt(CommonUtil.IV_WEB, 4, false), WebClient.secureRandom);
    }
}

public class CryptoFactory {
    public static CryptoBase createCryptoForAssetBundle(string key = "<ASSET_BUNDLE_KEY_BASE64>", string iv = "<ASSET_BUNDLE_IV>")
	{
		return new CryptoAssetBundle(key, iv);
    }

    public static CryptoBase createCryptoForPlayerPrefs(string key = "<PLAYER_PREFS_KEY_BASE64>", string iv = "<PLAYER_PREFS_IV>")
    {
        return new CryptoPlayerPrefs(key, iv);
    }

    public static CryptoWeb createCryptoForWeb()
    {
        // Set Key, IV
        return new CryptoWeb(CommonUtil.EncryptDecrypt(CommonUtil.KEY_WEB, 4, false), CommonUtil.EncryptDecrypt(CommonUtil.IV_WEB, 4, false), WebClient.secureRandom);
    }
}

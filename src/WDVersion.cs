/*
 * Holds constant build settings: version numbers, key strings and a default age limit.
 * CLIENT_VERSION prefixes BUILD with v, so BUILD 0 gives v0.
 */
using UnityEngine;

public class WDVersion
{
	// White Day Client Version
    public static string CLIENT_VERSION { get { return string.Format( "v{0}", BUILD.ToString() ); } }
	// Encrypt Key
	public const string AES_KEY = "AES_KEY_PLACEHOLDER";
	
    public const string SAVEDATA_AES_KEY = "SAVEDATA_AES_KEY_PLACEHOLDER";

	// 통신 암호화 w/keystore	
	public const string ENC_PWD = "SPpslae7ho8N5F63xO/wWRoqLUiK11OK";
	public const string DEC_PWD = "xVgg9H87aZDt/DZ2mKToA2EXLj/+j4DO";

	public const int PLATFORM = 1;
	public const int MAJOR = 1;
    public const int BUILD = 0;

	public const int DEFAULT_AGE_RESTRICTION = 18;
}

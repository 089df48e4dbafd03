/*
 * Request stamps the device ID, client version and locale onto the request and sends it. It then
 * reads the request's Response property. It returns true only when the response has no error and
 * ResultCode is 0; otherwise it shows the matching popup and returns false. Any exception shows a
 * retry popup with code -9999 and passes errorCallback inside the popup's callback. OpenGate is the boot step
 * that fills the server addresses from the gate's answer.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Utils;
using Org.BouncyCastle.Security;

/// <summary>
/// 클라이언트 버전(AssetVersion) 체크
/// </summary>
/// 
public class WebClient
{
	public static string ASSET_VERSION;   // 에셋 버전
	public static string CS_URL;
    // School server address, without a trailing slash (requests go to SCHOOR_URL + "/" + api): the
    // SCHOOL_SERVER_URL setting (environment variable), else the stand-in server on this machine.
    public static string SCHOOR_URL = (Environment.GetEnvironmentVariable("SCHOOL_SERVER_URL") ?? "http://127.0.0.1:8080/").TrimEnd('/');
    public static string SCHOOR_YEAR;
    // Gate server address, without a trailing slash: the SCHOOL_GATE_URL setting, else the stand-in server on this machine.
    public static string GATE_URL = (Environment.GetEnvironmentVariable("SCHOOL_GATE_URL") ?? "http://127.0.0.1:8080/").TrimEnd('/');
    public static SecureRandom secureRandom;
	
	public static bool Request<T> ( HTTP.WDRequestBase request, out T response, System.Action errorCallback = null ) where T : HTTP.WDResponseBase
	{
		response = null;
        try
        {

            request.UdID = Global.systemManager.GetDeviceID();
            request.ClientVer = WDVersion.CLIENT_VERSION;

            Global.Create();
            var config = Global.config;

            request.Locale = config.language;


            request.Send();

            // Reflection reads the Response property of the concrete request type. If that
            // property is missing, GetProperty gives null, and the resulting
            // NullReferenceException falls into the catch below.
            object respObj = request.GetType().GetProperty("Response").GetValue(request, null);


            // If T doesn't match the real response type, this cast throws, and that also ends in
            // the retry popup.
            response = (T)respObj;

            // A transport-level error is checked before the server result code, so only one popup
            // appears.
            if (response.IsError == true)
            {
                CommonUtil.ShowServerErrorPopup(response.ErrorCode, response.ErrorMessage, null);
                return false;
            }
            else if (response.ResultCode != 0)
            {
                CommonUtil.ShowServerResultPopup(response.ResultCode, response.ResultMessage, null);
                return false;
            }
            else
            {
                return true;
            }
        }
        catch (Exception)
        {
            CommonUtil.ShowServerErrorPopup(-9999, DefaultStringManager.Instance.GetString("NETWORK_SEND_RETRY"), () =>
                {
                    if (errorCallback != null)
                    {
                        errorCallback();
                    }
                });
            return false;
        }
    }

    /// <summary>
    /// The boot step: gate open, then school enter. The gate's answer gives the school server's address and year, the
    /// asset version and the CS URL; the enter answer gives the owned costumes and the events, which go to AccountManager.
    /// </summary>
    public static bool OpenGate(System.Action errorCallback = null)
    {
        ulong accountID = Plugins.GameCenter.GetAccountId();
        HTTP.WDResponseGateOpen gate;
        if (!Request(new HTTP.WDRequestGateOpen(GATE_URL) { CuID = accountID.ToString() }, out gate, errorCallback))
            return false;

        SCHOOR_URL = gate.SchoolAddress.TrimEnd('/');
        SCHOOR_YEAR = gate.SchoolYear;
        ASSET_VERSION = gate.ClientAssetVersion;
        CS_URL = gate.CS;

        HTTP.WDResponseSchoolEnter enter;
        HTTP.WDRequestSchoolEnter request = new HTTP.WDRequestSchoolEnter(SCHOOR_URL);
        request.CuID = accountID.ToString();
        request.SchoolYear = SCHOOR_YEAR;
        request.AgreeTimeStamp = (long)(DateTime.UtcNow - CommonUtil.GetDateTimeUtc()).TotalMilliseconds;
        if (!Request(request, out enter, errorCallback))
            return false;

        Singleton<AccountManager>.Instance.SetCostumeList(enter.Costumes);
        Singleton<AccountManager>.Instance.SetEventList(enter.Events);
        return true;
    }

    public static string license = string.Empty;

}

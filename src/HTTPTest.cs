/*
 * Sets up global state and a secure random source for web requests on start, then offers helper
 * routines that each build one request type, fill its client identity fields, send it and read the
 * matching typed response. testGateOpen yields a school address, testSchoolEnter sends to that
 * address and returns a student ID, and the dressroom and coupon requests need both the address
 * and the ID, so the calls must run in that order.
 */
using UnityEngine;

public class HTTPTest : MonoBehaviour
{
    void Start()
    {
        Global.Create();

        // HTTP
        WebClient.secureRandom = new Org.BouncyCastle.Security.SecureRandom();
    }

    string testGateOpen()
    {
        HTTP.WDRequestGateOpen request = new HTTP.WDRequestGateOpen("https://dev.school-gate.example:12214/v1");
        request.CuID = "10041004";
        request.UdID = "88888888";
        request.ClientVer = "1.0.393";

        // Response is read right after Send returns, with no wait in between.
        request.Send();

        HTTP.WDResponseGateOpen response = request.Response;
        return response.SchoolAddress;
    }

    long testSchoolEnter(string schoolAddr)
    {
        HTTP.WDRequestSchoolEnter request = new HTTP.WDRequestSchoolEnter(schoolAddr);
        request.CuID = "10041004";
        request.UdID = "88888888";
        request.ClientVer = "0.0.1";
        request.SchoolYear = "1.0";
        // Ticks of the current UTC time, counted in 100-nanosecond intervals since 1 January 0001,
        // so the value is a large long.
        request.AgreeTimeStamp = System.DateTime.UtcNow.Ticks;

        request.Send();

        HTTP.WDResponseSchoolEnter response = request.Response;
        return response.StudentID;
    }

    void testSchoolDressroom(string schoolAddr, ulong stuid)
    {
        HTTP.WDRequestSchoolDressroom request = new HTTP.WDRequestSchoolDressroom(schoolAddr);
        request.UdID = "3444444444";
        request.ClientVer = "0.0.1";
        request.SchoolYear = "1.0";
        // StudentID is a ulong here while testSchoolEnter returns a long, so a caller chaining
        // them must convert.
        request.StudentID = stuid;

        request.Send();

        HTTP.WDResponseSchoolDressroom response = request.Response;
    }

    void testSchoolCoupon(string schoolAddr, ulong stuid)
    {
        HTTP.WDRequestSchoolCoupon request = new HTTP.WDRequestSchoolCoupon(schoolAddr);
        request.UdID = "3444444444";
        request.ClientVer = "0.0.1";
        request.SchoolYear = "1.0";
        request.StudentID = stuid;
        request.CouponNo = "abcdededed";

        request.Send();

        HTTP.WDResponseSchoolCoupon response = request.Response;
    }
}

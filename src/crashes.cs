/*
 * Keeps a single listener delegate that CallEvent invokes, and keeps a component that survives
 * scene loads and, on every GUI pass, sends each Unity crash report's time and log text to a
 * collection server (REPORTER_URL, a setting) as an escaped query string, once: a sent report is removed.
 */
using UnityEngine;

public class MessageCallback
{
	public MessageCallback(EventListener kListener)
	{
		m_Listener = kListener;
	}
	
	public delegate void EventListener(System.Object e);
	
	private event EventListener m_Listener;
	
	public void CallEvent(System.Object e)
	{
		m_Listener(e);
	}
}

public class Crashes : MonoBehaviour
{
	// The collection server, without a trailing slash: the CRASH_REPORT_URL setting, else the stand-in server on this machine.
	public static string REPORTER_URL = (System.Environment.GetEnvironmentVariable("CRASH_REPORT_URL") ?? "http://127.0.0.1:8080/").TrimEnd('/');
	
	void Awake()
	{
		Object.DontDestroyOnLoad(gameObject);
	}
	
	void OnGUI()
	{
		CrashReport[] reports = CrashReport.reports;
		foreach (CrashReport report in reports)
		{
			new WWW(REPORTER_URL + "/reporter.jsp?error="+WWW.EscapeURL(string.Format("Crash time : {0}, log:{1}", report.time, report.text)));
			report.Remove();
		}
	}
}

/*
 * Keeps a single listener delegate that CallEvent invokes, and keeps a component that survives
 * scene loads and, on every GUI pass, sends each Unity crash report's time and log text to a
 * collection server as an escaped query string.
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
	
	void Awake()
	{
		Object.DontDestroyOnLoad(gameObject);
	}
	
	void OnGUI()
	{
		CrashReport[] reports = CrashReport.reports;
		foreach (CrashReport report in reports)
		{
			new WWW("http://203.0.113.10:6901/reporter.jsp?error="+WWW.EscapeURL(string.Format("Crash time : {0}, log:{1}", report.time, report.text)));
		}
	}
}

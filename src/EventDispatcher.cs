/*
 * Routes named events through one static dictionary that maps each name to a combined multicast
 * delegate, so senders and receivers never need references to each other. Listeners run in the
 * order they were added. Dispatching a name with no entry, or whose last listener was removed,
 * does nothing.
 */
using System;
using System.Collections.Generic;

public class EventDispatcher
{
	public delegate void OnEventListener(EventObject e);

	private static Dictionary<string, OnEventListener> mListnerDic = new Dictionary<string, OnEventListener>();

	public static bool ContainsKey(string name)
	{
		if (mListnerDic.ContainsKey(name) && mListnerDic[name] != null)
			return true;
		
		return false;
	}

	private static event EventDispatcher.OnEventListener OnEvent;

	public static void Dispatch(string eventType)
	{
		Dispatch(new EventObject(eventType));
	}

	public static void Dispatch(EventObject e)
	{
		if (mListnerDic.ContainsKey(e.Type))
		{
			if (mListnerDic[e.Type] != null)
				mListnerDic[e.Type](e);
		}
		else
		{
		}
	}
	public static void AddEventListener(string name, OnEventListener listener)
	{		 
		if (!mListnerDic.ContainsKey(name))
			mListnerDic.Add(name, OnEvent);

		// A new entry starts from OnEvent, which nothing in this class assigns, so the first
		// Combine yields just the listener; adding the same listener twice makes it run twice.
		mListnerDic[name] = (OnEventListener)Delegate.Combine((Delegate)mListnerDic[name], listener);
	}
	public static void RemoveEventListener(string name, OnEventListener listener)
	{		
		if (mListnerDic.ContainsKey(name))
		{
			mListnerDic[name] = (OnEventListener)Delegate.Remove(mListnerDic[name], listener);
		}
		else
		{
		}
	}

	public static void AllClearEventListener()
	{
		mListnerDic.Clear();
	}
}

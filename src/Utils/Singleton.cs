/*
 * Holds three helpers. ProfileTimer measures time from construction until Dispose.
 * SingletonAsComponent gives each derived manager one lazily found or created instance that
 * survives scene loads. WDLogger forwards to Unity's Debug output, and its debug and info calls
 * compile only into editor or development builds.
 */
using UnityEngine;
using System.Diagnostics;

namespace Utils  
{ 
	/// <summary>
	/// Meant for a using block, so that Dispose stops the stopwatch when the block exits.
	/// </summary>
	public class ProfileTimer : System.IDisposable
	{
		private readonly string _timerName;
		private readonly Stopwatch _watch;
		
		public ProfileTimer(string timerName)
		{
			_timerName = timerName;
			_watch = Stopwatch.StartNew();
		}
		
		public void Tick(string tickName)
		{			
			float now = (float)_watch.ElapsedMilliseconds;
		}
		
		#region IDisposable implementation
		
		public void Dispose()
		{
			_watch.Stop();
			
			float totalSec = (float)_watch.ElapsedMilliseconds;

		}
		
		#endregion
	}
	
	
	/// <summary>
	/// The self-referencing constraint gives each closed type, such as Foo :
	/// SingletonAsComponent&lt;Foo&gt;, its own static __Instance, because every generic
	/// instantiation has separate statics.
	/// </summary>
	public class SingletonAsComponent< T > : MonoBehaviour where T : SingletonAsComponent< T > 
	{    
        private static T __Instance;

        // Static Global Access Point (Creation on First Use) (CFU)
        protected static SingletonAsComponent<T> _Instance {
			get {
				// Unity's overloaded bool test treats a destroyed component as false, so a
				// destroyed instance triggers a new lookup instead of being returned.
				if (!__Instance) 
				{
				    T[]    managers = FindObjectsOfType(typeof(T)) as T[];
				
					if (managers != null)
				    {
				        // A single existing instance is adopted as it is, without the
				        // DontDestroyOnLoad call that a newly created one gets below.
				        if (managers.Length == 1)
				        {

                            __Instance = managers[0];
                            
							return __Instance;
				        }
				        else if (managers.Length > 1)
				        {


							// With duplicates, every one is destroyed and a fresh instance is
							// created below; Destroy is deferred to the end of the frame, so the
							// old objects still exist briefly.
							for (int i = 0; i < managers.Length; ++i)
				            {
				                T t = managers[i];
				                Destroy(t.gameObject);
				            }
						}
				    }
				    
				
					// If we have nothing, create a new one
					GameObject singleton = new GameObject(typeof(T).Name, new System.Type[]{typeof(T)});
					
					// The GameObject is constructed with T already attached, so GetComponent finds
					// it immediately and its Awake has already run.
					__Instance = singleton.GetComponent<T>();

                    DontDestroyOnLoad(__Instance.gameObject);

				}

				return __Instance;
			}
			set {
                // The value is cast with as, so a value of any other type stores null and the next
                // get searches again.
                __Instance = value as T;
			}
		}	
	}

    /// <summary>
    ///  WD Logger 
    /// </summary>
    public sealed class WDLogger
    {
        /// <summary>
        /// The Conditional attributes remove every call to the Log and LogInfo overloads, including
        /// evaluation of their arguments, from builds that define neither symbol; the warning and
        /// error methods below have no such attribute and always compile in.
        /// </summary>
        [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
        public static void Log(string log)
        {
            _Debug(log);
        }
        [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
        public static void Log(string log, params object[] p)
        {
            // string.Format throws a FormatException when log refers to more arguments than p
            // holds or contains unescaped braces.
            _Debug(string.Format(log, p));
        }
        [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
        public static void Log(object obj)
        {
            // A null object is skipped silently instead of being logged.
            if (obj != null)
            {
                _Debug(obj.ToString());
            }
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
        public static void LogInfo(string log)
        {
            _Info(log);
        }
        [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
        public static void LogInfo(string log, params object[] p)
        {
            _Info(string.Format(log, p));
        }
        [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
        public static void LogInfo(object obj)
        {
            if (obj != null)
            {
                _Info(obj.ToString());
            }
        }

        public static void LogWarning(string log)
        {
			_Warn(log);
        }
        public static void LogWarning(string log, params object[] p)
        {
            _Warn(string.Format(log, p));
        }
        public static void LogWarning(object obj)
        {
            if (obj != null)
            {
                _Warn(obj.ToString());
            }
        }

        public static void LogError(string log)
        {
            _Error(log);
        }
        public static void LogError(string log, params object[] p)
        {
            _Error(string.Format(log, p));
        }
        public static void LogError(object obj)
        {
            if (obj != null)
            {
                _Error(obj.ToString());
            }
        }

        #region private method

        private static void _Debug(string l)
        {
            UnityEngine.Debug.Log(l);
        }
        private static void _Warn(string l)
        {
            UnityEngine.Debug.LogWarning(l);
        }
        private static void _Error(string l)
        {
            UnityEngine.Debug.LogError(l);
        }
        private static void _Info(string l)
        {
            // Info goes to the same Debug.Log level as debug messages, so the two are told apart
            // only at the call site.
            UnityEngine.Debug.Log(l);
        }

        #endregion
    }
}

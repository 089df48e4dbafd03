/* Stand-in for UnityEngine.QualitySettings and UnityEngine.SystemInfo (engine): quality values are kept and read back,
 * nothing renders; SystemInfo answers from this machine. With AnisotropicFiltering and BlendWeights. */
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum AnisotropicFiltering { Disable = 0, Enable = 1, ForceEnable = 2 }

	public enum BlendWeights { OneBone = 1, TwoBones = 2, FourBones = 4 }

	public static class QualitySettings
	{
		static readonly string[] s_Names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int s_Level;

		public static int vSyncCount;
		public static int masterTextureLimit;
		public static int antiAliasing;
		public static AnisotropicFiltering anisotropicFiltering;
		public static BlendWeights blendWeights;

		static QualitySettings() { Reset(); }

		internal static void Reset()
		{
			s_Level = s_Names.Length - 1;
			vSyncCount = 1;
			masterTextureLimit = 0;
			antiAliasing = 8;
			anisotropicFiltering = AnisotropicFiltering.ForceEnable;
			blendWeights = BlendWeights.FourBones;
		}

		public static string[] names { get { return (string[])s_Names.Clone(); } }

		public static int GetQualityLevel() { return s_Level; }

		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
		{
			// This stub ignores applyExpensiveChanges, unlike Unity, where false defers expensive
			// changes such as anti-aliasing.
			s_Level = Math.Max(0, Math.Min(s_Names.Length - 1, index));
		}
	}

	public sealed class SystemInfo
	{
		static string s_DeviceId;

		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_DeviceId == null)
				{
					byte[] hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
					var sb = new StringBuilder();
					foreach (byte b in hash)
						sb.Append(b.ToString("x2"));
					s_DeviceId = sb.ToString();
				}
				return s_DeviceId;
			}
		}

		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		/// <summary>
		/// This stub always returns 8192, unlike Unity, which reports the machine's actual memory
		/// in megabytes.
		/// </summary>
		public static int systemMemorySize { get { return 8192; } }
		public static int graphicsMemorySize { get { return 2048; } }
	}
}

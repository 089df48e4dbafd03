/* Stand-in for UnityEngine.LayerMask (engine): a layer bit mask, and layer names over a fixed table (Unity's built-in layers, then the game's layers from 8). */
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		static readonly string[] s_Names = new string[32];
		static LayerMask()
		{
			string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
			string[] game = { "Character", "CharacterContainer", "DynamicLighting", "ExtraDynamicLighting", "TouchCollision", "MoveCollision", "ExtraCollider", "PhysicsObject", "DoorOpener", "Terrain", "HeeMin" };
			for (int i = 0; i < 32; i++) s_Names[i] = "";
			Array.Copy(builtIn, s_Names, builtIn.Length);
			Array.Copy(game, 0, s_Names, 8, game.Length);
		}

		int m_Mask;
		public int value { get => m_Mask; set => m_Mask = value; }
		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

		public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? s_Names[layer] : "";
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			return Array.IndexOf(s_Names, layerName);
		}
		public static int GetMask(params string[] layerNames)
		{
			if (layerNames == null) throw new ArgumentNullException(nameof(layerNames));
			int mask = 0;
			foreach (string n in layerNames) { int l = NameToLayer(n); if (l != -1) mask |= 1 << l; }
			return mask;
		}
		public override string ToString() => m_Mask.ToString();
	}
}

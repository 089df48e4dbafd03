/*
 * Holds localized text as an ID-to-text dictionary loaded from Strings assets, and resolves
 * lookups with simple placeholder substitution. LoadDataFile replaces the table for a language,
 * while LoadDataFileAdditive and SubtitleManager add to the same dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class StringManager {

	string[] fileNames;
	public Dictionary<string, string> strings = new Dictionary<string, string>();
	/// <summary>
	/// Scratch values for GetString. They are static, so all instances share them and each call
	/// overwrites them.
	/// </summary>
	static string buffer;
	static string dest;
	static string val;
	static int i, j;
	static ItemInfo itemInfo;

	public StringManager( string[] fileNames )
	{
		this.fileNames = fileNames;
	}

	/// <summary>
	/// fileNames is indexed by the language's enum value. An empty entry returns early and keeps
	/// the current table; otherwise the table is cleared first, and a repeated ID in the asset
	/// makes Dictionary.Add throw.
	/// </summary>
	public void LoadDataFile( Language language )
	{
		string name = fileNames != null ? fileNames[(int)language] : string.Empty;
		if ( string.IsNullOrEmpty( name ) ) return;
		strings.Clear();
		Strings _strings = ResourceLoader.Instance.Load<Strings>( ResourceLoader.ASSETBUNDLE.AT_DATAS, name );
		if ( _strings != null ) {
			for ( int i=0; i<_strings.dataArray.Length; i++ ) {
				strings.Add( _strings.dataArray[i].ID, _strings.dataArray[i].TEXT );
			}
		}
	}

	/// <summary>
	/// Adds without clearing, so an ID that is already present makes Dictionary.Add throw.
	/// </summary>
	public void LoadDataFileAdditive( string fname )
	{
		if ( string.IsNullOrEmpty( fname ) ) return;
		Strings _strings = ResourceLoader.Instance.Load<Strings>( ResourceLoader.ASSETBUNDLE.AT_DATAS, fname );
		if ( _strings != null ) {
			for ( int i=0; i<_strings.dataArray.Length; i++ ) {
				strings.Add( _strings.dataArray[i].ID, _strings.dataArray[i].TEXT );
			}
		}
	}

	/// <summary>
	/// A missing ID returns the ID itself. Only the first {ITEM:…} and first {STR:…} token is
	/// parsed, and Replace then swaps every identical copy. Example: "Got {ITEM:12}" gives val
	/// "12", replaced by item 12's name or "(unknown)". 6 and 5 are the prefix lengths; a token
	/// with no closing brace stays as it is.
	/// </summary>
	public string GetString( string id )
	{
		if (string.IsNullOrEmpty (id)) return string.Empty;

		buffer = strings.ContainsKey(id) ? strings[id] : id;

		if ((i = buffer.IndexOf("{ITEM:")) > -1) {
			if ((j = buffer.IndexOf("}", i)) > -1) {
				dest = buffer.Substring(i, j - i+ 1);
				val = buffer.Substring(i+6, j - i-6);
				itemInfo = Global.itemManager.GetItemInfo(GameHelper.ToInt(val));
				buffer = buffer.Replace(dest, itemInfo != null ? itemInfo.name : "(unknown)");
			}
		}

		if ((i = buffer.IndexOf("{STR:")) > -1) {
			if ((j = buffer.IndexOf("}", i)) > -1) {
				dest = buffer.Substring(i, j - i+ 1);
				val = buffer.Substring(i+5, j - i-5);
				buffer = buffer.Replace(dest, strings.ContainsKey(val) ? strings[val] : "(unknown)");
			}
		}
		return buffer;
	}

	public bool IsExistString(string id) {
		if (string.IsNullOrEmpty (id)) return false;

		return strings.ContainsKey (id);
	}
}

/*
 * Loads the costume table of the current language (Costume<language> in the datas bundle) and
 * answers costume lookups: one row by costume ID, the rows of one character (by the row's
 * Character column), and whether a costume's resources are installed. A costume with Bundle 0 is
 * built into the game; any other costume is drawn from its own asset bundle, costume_<ID>.unity3d,
 * which must be present beside the other bundles before the costume can be worn or sold.
 */
using System.Collections.Generic;
using System.IO;

public class CostumeDataManager
{
	string[] fileNames;
	Dictionary<int, CostumeData> mCostumeDataDic = new Dictionary<int, CostumeData>();
	Dictionary<AccountManager.Character, List<CostumeData>> mCharacterCostumeDic = new Dictionary<AccountManager.Character, List<CostumeData>>();

	public CostumeDataManager( string[] fileNames )
	{
		this.fileNames = fileNames;
	}

	public void LoadDataFile( Language language )
	{
		string fileName = ( fileNames != null ) ? fileNames[ (int)language ] : string.Empty;
		if( string.IsNullOrEmpty( fileName ) )
			return;

		mCostumeDataDic.Clear();
		mCharacterCostumeDic.Clear();

		Costume table = ResourceLoader.Instance.Load<Costume>(ResourceLoader.ASSETBUNDLE.AT_DATAS, fileName);
		if (table == null)
		{
			Utils.WDLogger.LogError("ERROR : Cannot load the costume table " + fileName);
			return;
		}

		for (int i = 0; i < table.dataArray.Length; ++i)
		{
			CostumeData data = table.dataArray[i];
			mCostumeDataDic.Add(data.ID, data);

			AccountManager.Character character = (AccountManager.Character)data.Character;
			if (mCharacterCostumeDic.ContainsKey(character) == false)
			{
				mCharacterCostumeDic.Add(character, new List<CostumeData>());
			}
			mCharacterCostumeDic[character].Add(data);
		}
	}

	/// <summary> The costume row with this ID, or null if the table has none. </summary>
	public CostumeData GetCostumeData( int costumeID )
	{
		CostumeData data;
		if (mCostumeDataDic.TryGetValue(costumeID, out data))
			return data;

		return null;
	}

	/// <summary>
	/// The character's costume rows in table order; an empty list for a character without any.
	/// </summary>
	public List<CostumeData> GetCostumeDataList( AccountManager.Character character )
	{
		List<CostumeData> list;
		if (mCharacterCostumeDic.TryGetValue(character, out list))
			return list;

		return new List<CostumeData>();
	}

	/// <summary>
	/// True when the costume can be shown: a built-in costume (Bundle 0), or one whose asset bundle
	/// is installed. A null row is false.
	/// </summary>
	public bool CheckResource( CostumeData costumeData )
	{
		if (costumeData == null)
			return false;

		if (costumeData.Bundle == 0)
			return true;

		string bundleName = string.Format(CostumeManager.COSTUME_BUNDLE_NAME_FORMAT, costumeData.ID);
		string bundlePath = string.Format("{0}/{1}", CommonUtil.BundleDataPath(), bundleName);

		// A bundle is normally one file; an unpacked bundle is a folder of the same name.
		return File.Exists(bundlePath) || Directory.Exists(bundlePath);
	}

	/// <summary> CheckResource for the costume with this ID; false for an unknown ID. </summary>
	public bool CheckResource( int costumeID )
	{
		return CheckResource(GetCostumeData(costumeID));
	}
}

/*
 * Gives the built-in texts of the network, licence and error popups, which must show before or
 * without the language tables of the datas bundle. They come from the DefaultStrings tables in
 * Resources, one per language: "Datas/DefaultStrings" + KR, EN, FR ... (the Strings order). The
 * table of the configured language (the system language before Global has a config) is loaded on
 * first use and again after the language changes. An unknown id gives the id itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class DefaultStringManager
{
	const string PATH = "Datas/DefaultStrings";
	static readonly string[] LANGUAGE_SUFFIX = { "KR", "EN", "FR", "DE", "JP", "ES", "IT", "CN", "TW", "RU" };

	static DefaultStringManager mInstance;

	public static DefaultStringManager Instance
	{
		get
		{
			if (mInstance == null) mInstance = new DefaultStringManager();
			return mInstance;
		}
	}

	Dictionary<string, string> mStrings = new Dictionary<string, string>();
	Language mLoadedLanguage = Language.None;

	public string GetString(string id)
	{
		if (string.IsNullOrEmpty(id)) return string.Empty;

		Language language = (Global.config != null) ? (Language)Global.config.language : Config.GetLanguage();
		if (language != mLoadedLanguage) LoadDataFile(language);

		string text;
		return mStrings.TryGetValue(id, out text) ? text : id;
	}

	void LoadDataFile(Language language)
	{
		mLoadedLanguage = language;
		mStrings.Clear();

		int index = (int)language;
		if (index < 0 || index >= LANGUAGE_SUFFIX.Length) index = (int)Language.English;

		DefaultStrings table = Resources.Load(PATH + LANGUAGE_SUFFIX[index], typeof(DefaultStrings)) as DefaultStrings;
		if (table == null)
		{
			Utils.WDLogger.LogWarning("DefaultStringManager: no table " + PATH + LANGUAGE_SUFFIX[index]);
			return;
		}

		for (int i = 0; i < table.dataArray.Length; i++)
		{
			mStrings[table.dataArray[i].ID] = table.dataArray[i].TEXT;
		}
	}
}

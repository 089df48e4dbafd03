/*
 * Loads a language's subtitle lines straight into Global.stringManager's table, where GetString
 * reads them. StringManager.LoadDataFile clears that table and this loader does not, so this one
 * must run after it; an ID already present makes Dictionary.Add throw.
 */
using UnityEngine;

public class SubtitleManager
{

    string[] fileNames;
    public SubtitleManager(string[] fileNames)
    {
        this.fileNames = fileNames;
    }

    public void LoadDataFile(Language language)
    {
        string name = fileNames != null ? fileNames[(int)language] : string.Empty;
        if (string.IsNullOrEmpty(name)) return;

        Subtitle subtitle = ResourceLoader.Instance.Load<Subtitle>(ResourceLoader.ASSETBUNDLE.AT_DATAS, name);
        if (subtitle != null)
        {
            for (int i = 0; i < subtitle.dataArray.Length; i++)
            {
                Global.stringManager.strings.Add(subtitle.dataArray[i].ID, subtitle.dataArray[i].TEXT);
            }
        }
    }
}

/*
 * Loads each language's tutorial entries into a dictionary keyed by ID and hands them out as
 * TutorialInfo records. GetTutorialInfo finds nothing until LoadDataFile has run, and an empty
 * file name for the language keeps whatever was loaded before.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialInfo
{
    public int id;
    public string title;
    public string image;
    public string desc;

    public TutorialInfo(int id, string title, string image, string desc)
    {
        this.id = id;
        this.title = title;
        this.image = image;
        this.desc = desc;
    }
}

public class TutorialManager
{
    string[] fileNames;
    public Dictionary<int, TutorialInfo> tutorialInfos = new Dictionary<int, TutorialInfo>();

    public TutorialManager(string[] fileNames)
    {
        this.fileNames = fileNames;
    }

    /// <summary>
    /// The table is cleared only once a file name exists; a repeated ID in the asset makes
    /// Dictionary.Add throw.
    /// </summary>
    public void LoadDataFile(Language language)
    {
        string name = fileNames != null ? fileNames[(int)language] : string.Empty;
        if (string.IsNullOrEmpty(name)) return;
        tutorialInfos.Clear();

        Tutorial tutorial = ResourceLoader.Instance.Load<Tutorial>(ResourceLoader.ASSETBUNDLE.AT_DATAS, name);
        if (tutorial != null)
        {
            for (int i = 0; i < tutorial.dataArray.Length; i++)
            {
                tutorialInfos.Add(tutorial.dataArray[i].ID, new TutorialInfo(tutorial.dataArray[i].ID, tutorial.dataArray[i].TITLE, tutorial.dataArray[i].IMAGE, tutorial.dataArray[i].DESC));
            }
        }
    }

    /// <summary>
    /// Returns null for an unknown ID, so callers must check the result.
    /// </summary>
    public TutorialInfo GetTutorialInfo(int id)
    {
        if (tutorialInfos.ContainsKey(id))
        {
            return tutorialInfos[id];
        }

        return null;
    }
}

/*
 * Shows the captions and dialog choices of the cinema takes. GOSelectionAction sends it
 * update_caption_info(id) (-1 clears the caption) and update_dialog_selection(id) at the frames of
 * a take. Captions come from the Dialog_Caption table (one row per caption id, one text column per
 * language, picked by the configured language with English as the fallback); a selection row of
 * Dialog_Selection names the two captions offered as choices. Both tables are read from the datas
 * bundle on first use unless already set.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogCaptionManager : Singleton<DialogCaptionManager>
{
	public Text _caption_text;

	public GameObject _selection;
	public Text _selection_text_1;
	public Text _selection_text_2;

	public Dialog_Caption captionTable;
	public Dialog_Selection selectionTable;

	public void update_caption_info(int captionID)
	{
		string caption = GetCaption(captionID);
		if (_caption_text != null)
		{
			_caption_text.text = caption ?? string.Empty;
			_caption_text.gameObject.SetActive(caption != null);
		}
	}

	public void update_dialog_selection(int selectionID)
	{
		Dialog_SelectionData data = null;
		if (selectionID > 0 && LoadTables())
		{
			foreach (Dialog_SelectionData row in selectionTable.dataArray)
			{
				if (row.Selection_id == selectionID)
				{
					data = row;
					break;
				}
			}
		}
		if (data == null && selectionID > 0)
			Utils.WDLogger.LogWarning("Dialog selection not found : " + selectionID);

		if (_selection_text_1 != null)
			_selection_text_1.text = data != null ? GetCaption(data.Caption_1) ?? string.Empty : string.Empty;
		if (_selection_text_2 != null)
			_selection_text_2.text = data != null ? GetCaption(data.Caption_2) ?? string.Empty : string.Empty;
		if (_selection != null)
			_selection.SetActive(data != null);
	}

	/// <summary> The caption's text in the configured language, or null for an unknown id. </summary>
	public string GetCaption(int captionID)
	{
		if (captionID <= 0 || !LoadTables())
			return null;
		foreach (Dialog_CaptionData row in captionTable.dataArray)
		{
			if (row.Caption_id != captionID)
				continue;
			string text = GetText(row, (Language)Global.config.language);
			return string.IsNullOrEmpty(text) ? row.EN : text;
		}
		Utils.WDLogger.LogWarning("Dialog caption not found : " + captionID);
		return null;
	}

	static string GetText(Dialog_CaptionData row, Language language)
	{
		switch (language)
		{
		case Language.Korean: return row.KR;
		case Language.French: return row.FR;
		case Language.German: return row.DE;
		case Language.Japanese: return row.JP;
		case Language.Spanish: return row.ES;
		case Language.Italian: return row.IT;
		case Language.ChineseSimplified: return row.CS;
		case Language.ChineseTraditional: return row.CT;
		case Language.Russian: return row.RU;
		default: return row.EN;
		}
	}

	bool LoadTables()
	{
		if (captionTable == null)
			captionTable = ResourceLoader.Instance.Load<Dialog_Caption>(ResourceLoader.ASSETBUNDLE.AT_DATAS, "Dialog_Caption");
		if (selectionTable == null)
			selectionTable = ResourceLoader.Instance.Load<Dialog_Selection>(ResourceLoader.ASSETBUNDLE.AT_DATAS, "Dialog_Selection");
		if (captionTable == null || selectionTable == null)
		{
			Utils.WDLogger.LogError("ERROR : Cannot load the dialog tables");
			return false;
		}
		return true;
	}
}

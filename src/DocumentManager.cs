/*
 * Loads the documents table of the current language (Documents<language> in the datas bundle)
 * into docsInfos, keyed by document ID. Its size is the number of documents there are to find,
 * which PlayerInfo compares with the documents the player has collected.
 */
using System.Collections.Generic;

public class DocumentManager
{
	string[] fileNames;
	public Dictionary<int, DocumentInfo> docsInfos = new Dictionary<int, DocumentInfo>();

	public DocumentManager( string[] fileNames )
	{
		this.fileNames = fileNames;
	}

	public void LoadDataFile( Language language )
	{
		string fileName = ( fileNames != null ) ? fileNames[ (int)language ] : string.Empty;
		if( string.IsNullOrEmpty( fileName ) )
			return;

		docsInfos.Clear();

		Documents table = ResourceLoader.Instance.Load<Documents>(ResourceLoader.ASSETBUNDLE.AT_DATAS, fileName);
		if (table == null)
		{
			Utils.WDLogger.LogError("ERROR : Cannot load the documents table " + fileName);
			return;
		}

		for (int i = 0; i < table.dataArray.Length; ++i)
		{
			docsInfos.Add(table.dataArray[i].ID, new DocumentInfo(	table.dataArray[i].ID,
																	table.dataArray[i].TYPE,
																	table.dataArray[i].TITLE,
																	table.dataArray[i].DESC));
		}
	}
}

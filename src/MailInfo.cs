/*
 * MailManager loads a per-language Mails table into MailInfo entries keyed by ID, in the same way
 * as ItemManager. A null or empty file name leaves the old data untouched, because it returns
 * before Clear.
 */
using System.Collections.Generic;

public class MailInfo
{
	public int id = 0;
	public string desc = "";

	public MailInfo(	int id,
						string desc )
	{
		this.id = id;
		this.desc = desc;
	}
}

public class MailManager
{
	string[] fileNames;
	public Dictionary<int, MailInfo> mailInfos = new Dictionary<int, MailInfo>();

	public MailManager( string[] fileNames )
	{
		this.fileNames = fileNames;
	}

	public void LoadDataFile( Language language )
	{
		string fileName = ( fileNames != null ) ? fileNames[ (int)language ] : string.Empty;
		if( string.IsNullOrEmpty( fileName ) )
			return;

		mailInfos.Clear ();

		Mails table = ResourceLoader.Instance.Load<Mails>(ResourceLoader.ASSETBUNDLE.AT_DATAS, fileName);
		if (table != null)
		{
			for (int i = 0; i < table.dataArray.Length; ++i)
			{
				// A duplicate ID makes Add throw partway through the load.
				mailInfos.Add(table.dataArray[i].ID, new MailInfo(table.dataArray[i].ID, table.dataArray[i].DESC));
			}
		}
	}

	public MailInfo GetMailInfo( int id )
	{
		// Returns null for an unknown ID.
		if(mailInfos.ContainsKey(id))
			return mailInfos[id];

		return null;
	}
}

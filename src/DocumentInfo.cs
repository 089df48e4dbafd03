/*
 * One row of the documents table in the current language: a document the player can find and
 * read, with its type, title and text.
 */

public class DocumentInfo
{
	public int		id = 0;
	public int		type = 0;
	public string	title = string.Empty;
	public string	desc = string.Empty;

	public DocumentInfo(	int		id,
							int		type,
							string	title,
							string	desc )
	{
		this.id = id;
		this.type = type;
		this.title = title;
		this.desc = desc;
	}
}

/// <summary>
/// takeItem builds a new kItems whose excel record holds only the given id; nothing is looked up.
/// </summary>
public class kItems
{
	public class Excel
	{
		public int sItemId;
	}

	public Excel excel = new Excel ();

	public static kItems takeItem (int id)
	{
		kItems item = new kItems ();
		item.excel.sItemId = id;
		return item;
	}
}

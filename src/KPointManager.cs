/*
 * Keeps coin, gem and life in PlayerPrefs under the enum names. getValue adds each count found in
 * a table to the stored one, so a stored 1000 coins plus 100 becomes 1100, and counts absent from
 * the table are left as they are.
 */
using UnityEngine;
using System.Collections;


public class KPointManager
{
	public static KPointManager point = new KPointManager();

	public enum PointKey
	{
		coin,
		gem,
		life,
	}

	// 本局获得
	public int gameCoin;
	public int gameExp;

	public void setValue(PointKey key, int value)
	{
		PlayerPrefs.SetInt(key.ToString(), value);
	}

	// 领取表中的点数
	public void getValue(Hashtable table)
	{
		foreach (PointKey key in System.Enum.GetValues(typeof(PointKey)))
		{
			if (table.ContainsKey(key.ToString()))
				this.setValue(key, PlayerPrefs.GetInt(key.ToString()) + int.Parse(table[key.ToString()].ToString()));
		}
	}
}

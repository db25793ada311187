using UnityEngine;

public class KException
{
	/// <summary>
	/// True when the object is set; otherwise logs its name and returns false.
	/// </summary>
	public static bool NotNull(string name, Object obj)
	{
		if (obj != null)
			return true;
		Debug.LogWarning(name + " is null");
		return false;
	}
}

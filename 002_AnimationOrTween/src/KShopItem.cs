using UnityEngine;

public class KShopItem : MonoBehaviour
{
	public string itemName;
	public string andDisplayName;
	public string iosDisplayName;
	public string andDescription;
	public string iosDescription;
	public bool alwaysUnLock = false;
	private bool _itemLocked = true;
	private bool _itemUsed = false;
	public virtual bool itemLocked
	{
		set
		{
		}
	}
	public virtual bool itemUsed
	{
		set
		{
		}
	}
	public virtual void Load(){
	}
	public virtual void Save(){
	}
	
	/// <summary>
	/// Values are not in order: Unused is 4 and Used is 2, so cast them by name, not by order.
	/// </summary>
	public enum State
	{
		Locked,
		Unlocked,
		
		Unused = 4,
		Used = 2
	}
	
	protected virtual void OnEnable() {
	}
	
	protected virtual void OnDisable() {
	}
}

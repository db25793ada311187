/*
 * Shop item that keeps its lock and use states in PlayerPrefs under the item name plus "State".
 * The state is read on enable and written on disable. Locking is always false when alwaysUnLock is
 * set.
 */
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
	public string description;
	public string descriptionKey;
	/// <summary>
	/// The item's PlayerPrefs key.
	/// </summary>
	public string nameKey
	{
		get
		{
			return this.itemName;
		}
	}
	public virtual bool itemLocked
	{
		set
		{
			// An alwaysUnLock item can never become locked, even when the stored state says
			// locked.
			this._itemLocked = value && !this.alwaysUnLock;
		}
	}
	public virtual bool itemUsed
	{
		set
		{
			this._itemUsed = value;
		}
	}
	public virtual void Load(){
		this.LoadState();
	}
	public virtual void Save(){
		this.SaveState();
	}
	
	/// <summary>
	/// The lock and use states are kept in one PlayerPrefs int as the sum of their State values.
	/// </summary>
	private void LoadState()
	{
		// Example: a stored 3 is Unlocked (1) plus Used (2). With no stored value, the default
		// Unused (4) reads as locked and unused.
		int state = PlayerPrefs.GetInt(this.nameKey + "State", (int)State.Unused);
		this.itemLocked = (state & (int)State.Unlocked) == 0;
		this.itemUsed = (state & (int)State.Used) != 0;
	}
	
	private void SaveState()
	{
		// Writes 0 or 1 for the lock plus 2 or 4 for use, so unlocked and unused is stored as 5.
		PlayerPrefs.SetInt(this.nameKey + "State", (int)(this._itemLocked ? State.Locked : State.Unlocked) + (int)(this._itemUsed ? State.Used : State.Unused));
	}
	
	protected void dbg(string message)
	{
		KLog.Log(this.itemName + ": " + message);
	}
	
	public enum State
	{
		Locked,
		Unlocked,
		
		Unused = 4,
		Used = 2
	}
	
	protected virtual void OnEnable() {
		this.LoadState();
	}
	
	protected virtual void OnDisable() {
		this.SaveState();
	}
}

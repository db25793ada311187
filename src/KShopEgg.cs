/*
 * Egg product: after a purchase, Hatch clears the previous result, picks one reward by weight and
 * records icon names and descriptions for the opening screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 产品_宠物蛋
/// </summary>
public class KShopEgg : KShopProduct
{
	//宠物栏位权重
	public int[] giveItemWeights;
	//打开界面的哪些图标
	private List<string> _openIconNames = new List<string>();
	//对应高亮图标的描述
	private List<string> _openDescriptions = new List<string>();
	public KShopProduct[] giveItems;
	
	public void GiveCoin(int count)
	{
		// Coins are credited through KPointManager under the coin key.
		KPointManager.point.getValue(new System.Collections.Hashtable { { KNetPacket.coinKey, count } });
		this._openIconNames.Add("coin");
		this._openDescriptions.Add(count.ToString());
	}
	
	public void GiveProp(KShopProp prop, int count)
	{
		prop.currentCount = prop.currentCount + count;
		this._openIconNames.Add(prop.iconName);
		this._openDescriptions.Add(count.ToString());
	}
	
	public void GiveClear()
	{
		this._openIconNames.Clear();
		this._openDescriptions.Clear();
		this.openPet = null;
	}
	
	public KShopPet openPet;

	/// <summary>
	/// Picks one of giveItems with the chance of its weight: a pet opens unlocked, a prop or coin pack gives its giveCount.
	/// </summary>
	public void Hatch()
	{
		this.GiveClear();
		// Random.Range with ints excludes the top value, so roll runs from 0 to the sum minus 1.
		// With weights 5, 3 and 2, a roll of 6 leaves 1 after the first item and -2 after the
		// second, so item 1 is given. Each item wins with a chance of its weight over the sum.
		int roll = Random.Range(0, this.giveItemWeights.Sum());
		for (int i = 0; i < this.giveItems.Length; i++)
		{
			roll -= this.giveItemWeights[i];
			if (roll < 0)
			{
				KShopProduct item = this.giveItems[i];
				if (item is KShopPet)
				{
					this.openPet = (KShopPet)item;
					this.openPet.itemLocked = false;
					this._openIconNames.Add(item.iconName);
					this._openDescriptions.Add(item.description);
				}
				else if (item is KShopProp)
				{
					this.GiveProp((KShopProp)item, item.productInfo.giveCount);
				}
				else
				{
					this.GiveCoin(item.productInfo.giveCount);
				}
				return;
			}
		}
	}
}

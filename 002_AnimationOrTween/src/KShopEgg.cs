using UnityEngine;
using System.Collections.Generic;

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
	}
	
	public void GiveProp(KShopProp prop, int count)
	{
	}
	
	public void GiveClear()
	{
		
	}
	
	public KShopPet openPet;

	public void Hatch()
	{
	}
}

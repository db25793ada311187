/*
 * Super box prop whose Start sets the highest index to the last levelInfos entry and resets the
 * current index to zero.
 */
using UnityEngine;
using SimpleJSON;
public class KShopSuperBox : KShopProp
{
    public class BoxInfo
    {
    }
    private int _currIndex;
    private int _maxIndex;
    public int currIndex
    {
        set
        {
            this._currIndex = value;
        }
    }
    private void Start()
    {
        this._maxIndex = this.levelInfos.Length - 1;
        this.currIndex = 0;
    }
}

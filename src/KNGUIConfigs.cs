/*
 * Holds write-only static flags that store tutorial and event state in PlayerPrefs as 1 or 0. It
 * also holds two play-time thresholds in seconds.
 */
using UnityEngine;
using System;

public class KNGUIConfigs : MonoBehaviour
{
    public static bool EggGuided
    {
        // Each setter writes under a key spelled like its property name. With no getter, the
        // stored value can only be read back through PlayerPrefs using that same key.
        set { PlayerPrefs.SetInt("EggGuided", value ? 1 : 0); }
    }
    public static bool PetGuided
    {
        set { PlayerPrefs.SetInt("PetGuided", value ? 1 : 0); }
    }
    public static bool PetUpgradeGuided
    {
        set { PlayerPrefs.SetInt("PetUpgradeGuided", value ? 1 : 0); }
    }
    public static bool PlayerUpgradeGuided
    {
        set { PlayerPrefs.SetInt("PlayerUpgradeGuided", value ? 1 : 0); }
    }
    public static bool ItemUpgradeGuided
    {
        set { PlayerPrefs.SetInt("ItemUpgradeGuided", value ? 1 : 0); }
    }
    public static bool BuyItem1Guided
    {
        set { PlayerPrefs.SetInt("BuyItem1Guided", value ? 1 : 0); }
    }
    
    public static int PlayTimeForReview = 5400; // 5400 초 = 1시간 30분
    public static int PlayTimeForGift1 = 1800; // 1800 초 = 30분
	////////////////////////////////////////////////// 이벤트 ///////////
    public static DateTime NoticeDate
    {
        // The date is stored as DateTime.ToString text, so its format follows the current culture.
        set { PlayerPrefs.SetString("Notice", value.ToString()); }
    }
    public static bool Gift2Shown
    {
        set { PlayerPrefs.SetInt("Gift2Shown", value ? 1 : 0); }
    }
}

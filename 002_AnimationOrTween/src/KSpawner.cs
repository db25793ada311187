using System;
using UnityEngine;

public class KSpawner : MonoBehaviour
{
    [Serializable]
    public class SpawnParams
    {
        public string prefabKey;
    }

    private class SpawnInfo
    {
        public GameObject gamePrefab;
        public GameObject gameObject;
    }

    public enum SortKey
    {
        X,
        Y,
        Z
    }

    public int cullingOffset;

    public int spawningOffset;

    public KSpawner.SortKey sortKey;

    /// <summary>
    /// Each entry identifies its prefab only by the prefabKey string.
    /// </summary>
    public KSpawner.SpawnParams[] spawnParamsArray;

    private int _cullingIndex;

    private int _spawningIndex;

    private int _spawnInfoLength;

    private KSpawner.SpawnInfo[] _spawnInfos;

    private void UpdateCulling(float left, float right)
    {

    }

    private void UpdateSpawning(float left, float right)
    {

    }

    // Use this for initialization
    void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
}

/*
 * Spawns pooled prefabs at listed local positions as the player approaches along one axis, and
 * despawns them once the player has passed. Start sorts the entries by that axis and loads each
 * prefab from Resources by its key. Update then moves two indices forward through the sorted list:
 * one for the next entry to spawn and one for the oldest entry still spawned. Both indices only
 * grow, so moving back never respawns an entry.
 */
using System;
using UnityEngine;

public class KSpawner : MonoBehaviour
{
    [Serializable]
    public class SpawnParams
    {
        public string prefabKey;

        public Vector3 position;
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

    private Vector3 EntryPosition(int index)
    {
        return this.transform.TransformPoint(this.spawnParamsArray[index].position);
    }

    private void UpdateCulling(float left, float right)
    {
        // Entries from _cullingIndex up to _spawningIndex have been reached. Those whose axis
        // value is below left are despawned in sorted order.
        while (this._cullingIndex < this._spawningIndex && this.EntryPosition(this._cullingIndex)[(int)this.sortKey] < left)
        {
            KSpawnPool.Despawn(this._spawnInfos[this._cullingIndex].gameObject);
            this._spawnInfos[this._cullingIndex].gameObject = null;
            this._cullingIndex++;
        }
    }

    private void UpdateSpawning(float left, float right)
    {
        while (this._spawningIndex < this._spawnInfoLength && this.EntryPosition(this._spawningIndex)[(int)this.sortKey] <= right)
        {
            // An entry that is already behind left when it is reached is skipped and never
            // spawned. With the player at 10, cullingOffset 5 and spawningOffset 20, the window is
            // 5 to 30: an entry at 3 is skipped, one at 25 spawns, and one at 31 waits.
            if (this.EntryPosition(this._spawningIndex)[(int)this.sortKey] >= left)
            {
                this._spawnInfos[this._spawningIndex].gameObject = KSpawnPool.Spawn(this._spawnInfos[this._spawningIndex].gamePrefab, this.EntryPosition(this._spawningIndex), Quaternion.identity);
            }
            this._spawningIndex++;
        }
    }

    // Use this for initialization
    void Start ()
	{
	    Array.Sort(this.spawnParamsArray, (a, b) => a.position[(int)this.sortKey].CompareTo(b.position[(int)this.sortKey]));
	    this._spawnInfoLength = this.spawnParamsArray.Length;
	    this._spawnInfos = new KSpawner.SpawnInfo[this._spawnInfoLength];
	    for (int i = 0; i < this._spawnInfoLength; i++)
	    {
	        this._spawnInfos[i] = new KSpawner.SpawnInfo();
	        this._spawnInfos[i].gamePrefab = Resources.Load(this.spawnParamsArray[i].prefabKey, typeof(GameObject)) as GameObject;
	    }
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // Casting sortKey gives 0, 1 or 2, which selects the x, y or z component of the vector.
	    float player = KPlayer.Instance.transform.position[(int)this.sortKey];
	    this.UpdateCulling(player - this.cullingOffset, player + this.spawningOffset);
	    this.UpdateSpawning(player - this.cullingOffset, player + this.spawningOffset);
	}
}

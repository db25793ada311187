using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class KSpawnPool : MonoBehaviour
{
    [Serializable]
    public sealed class PreSpawnParams
    {
        /// <summary>
        /// This is the number of copies of prefab to spawn ahead of use.
        /// </summary>
        public int count;

        public GameObject prefab;
    }

    public sealed class SpawnObject
    {
        private bool _inUse;

        private GameObject _instance;

        private KSpawnPool.SpawnTable _spawnTable;

        public bool inUse
        {
            set
            {
                this._inUse = value;
            }
        }

        public SpawnObject(bool inUse, GameObject instance, KSpawnPool.SpawnTable spawnTable)
        {

        }

        public void Despawn()
        {

        }

        public void Set(bool inUse, GameObject instance, KSpawnPool.SpawnTable spawnTable)
        {

        }
    }

    public sealed class SpawnTable
    {
        public const int MaxCount = 16;

        private GameObject _prefab;

        private List<GameObject> _activeObjs;

        private Stack<GameObject> _despawnObjs;

        private Stack<GameObject> _inactiveObjs;

        public SpawnTable(GameObject prefab)
        {

        }

        public void PreSpawn(int count)
        {

        }

        public void Despawn(GameObject gameObj)
        {

        }

        public void Update()
        {

        }
    }

    public KSpawnPool.PreSpawnParams[] preSpawnParams;

    private bool _needUpdate;

    private List<KSpawnPool.SpawnTable> _allSpawnTable;

    private Dictionary<GameObject, KSpawnPool.SpawnTable> _spawnTables;

    private Dictionary<GameObject, KSpawnPool.SpawnTable> _disusedSpawnTables;

    private Dictionary<GameObject, KSpawnPool.SpawnObject> _spawnObjects;

    /// <summary>
    /// Each Awake overwrites this, so the last pool to wake is the one reached through Instance.
    /// </summary>
    public static KSpawnPool Instance;

    private void DoPreSpawn(GameObject prefab, int count)
    {

    }

    private void DoDespawn(GameObject gameObj)
    {
        // A null object is ignored.
        if (gameObj == null)
        {
            return;
        }
    }

    private void DoDespawnTable(KSpawnPool.SpawnTable spawnTable)
    {

    }

    private void DoDespawnAll()
    {

    }

    private void DoReplace(GameObject prefab, GameObject newPrefab)
    {

    }

    private void Awake()
    {
        KSpawnPool.Instance = this;
    }

    private void OnEnable()
    {

    }

    private void OnDisable()
    {

    }

    private void LateUpdate()
    {

    }

    public static void Despawn(GameObject obj)
    {

    }

    public static void Despawn<T>(T obj) where T : Component
    {

    }

    public static void DespawnTable(KSpawnPool.SpawnTable spawnTable)
    {

    }

    public static void DespawnAll()
    {

    }

    public static void Replace(GameObject prefab, GameObject otherPrefab)
    {

    }

    public static void Revert(GameObject prefab)
    {

    }

    

}

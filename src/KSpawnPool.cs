/*
 * Pools GameObjects by prefab so that spawned copies are reused instead of destroyed. Each prefab
 * gets a SpawnTable holding active objects, objects despawned this frame, and inactive objects
 * ready for reuse, with at most MaxCount objects in total. A SpawnObject per instance, stored in
 * the pool's dictionary, records whether that instance is in use. Despawned objects become
 * reusable only after LateUpdate moves them from the despawn stack to the inactive stack. Every
 * static method goes through Instance, so Awake must have run before any spawn or despawn. Replace
 * and Revert change which table a prefab key spawns from.
 */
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
            this.Set(inUse, instance, spawnTable);
        }

        public void Despawn()
        {
            // A second Despawn before the next Spawn returns here, so the table is not asked to
            // release the same object twice.
            if (!this._inUse)
            {
                return;
            }
            this._inUse = false;
            this._spawnTable.Despawn(this._instance);
        }

        public void Set(bool inUse, GameObject instance, KSpawnPool.SpawnTable spawnTable)
        {
            this._inUse = inUse;
            this._instance = instance;
            this._spawnTable = spawnTable;
        }
    }

    public sealed class SpawnTable
    {
        /// <summary>
        /// The cap counts active, pending and inactive objects together. Once a table holds 16 and
        /// none is inactive, Spawn returns null.
        /// </summary>
        public const int MaxCount = 16;

        private GameObject _prefab;

        private List<GameObject> _activeObjs;

        /// <summary>
        /// Objects despawned during a frame wait here until LateUpdate, so an object released in a
        /// frame is not handed out again in that same frame.
        /// </summary>
        private Stack<GameObject> _despawnObjs;

        private Stack<GameObject> _inactiveObjs;

        public SpawnTable(GameObject prefab)
        {
            this._prefab = prefab;
            this._activeObjs = new List<GameObject>();
            this._despawnObjs = new Stack<GameObject>();
            this._inactiveObjs = new Stack<GameObject>();
        }

        private int Count
        {
            get { return this._activeObjs.Count + this._despawnObjs.Count + this._inactiveObjs.Count; }
        }

        private GameObject NewObject()
        {
            // made from the prefab set inactive, a new object wakes once, when it is spawned
            bool active = this._prefab.activeSelf;
            this._prefab.SetActive(false);
            GameObject obj = (GameObject)Instantiate(this._prefab);
            this._prefab.SetActive(active);
            // The entry is keyed by the new instance in Instance's dictionary. The static Despawn
            // uses it to find this table, and Spawn uses it to mark the object in use.
            KSpawnPool.Instance._spawnObjects[obj] = new KSpawnPool.SpawnObject(false, obj, this);
            return obj;
        }

        public void PreSpawn(int count)
        {
            // Count includes objects already made, so pre-spawning 10 into a table holding 4 adds
            // 6, and a count of 40 stops at 16.
            while (this.Count < Math.Min(count, MaxCount))
            {
                this._inactiveObjs.Push(this.NewObject());
            }
        }

        // Hands out an inactive object, or a new one while the table holds fewer than MaxCount; else null.
        public GameObject Spawn(Vector3 position, Quaternion rotation)
        {
            GameObject obj;
            if (this._inactiveObjs.Count > 0)
            {
                obj = this._inactiveObjs.Pop();
            }
            else if (this.Count < MaxCount)
            {
                obj = this.NewObject();
            }
            else
            {
                return null;
            }
            // Position and rotation are set before SetActive, so scripts on the object see the new
            // placement when they are enabled.
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            this._activeObjs.Add(obj);
            KSpawnPool.Instance._spawnObjects[obj].inUse = true;
            obj.SetActive(true);
            return obj;
        }

        public void Despawn(GameObject gameObj)
        {
            // Remove returns false for an object that is not in the active list, and then nothing
            // happens.
            if (this._activeObjs.Remove(gameObj))
            {
                gameObj.SetActive(false);
                this._despawnObjs.Push(gameObj);
                // This flag makes the pool's next LateUpdate move pending objects to the inactive
                // stack.
                KSpawnPool.Instance._needUpdate = true;
            }
        }

        public void DespawnAll()
        {
            // ToArray takes a copy because each Despawn removes its object from _activeObjs during
            // the loop.
            foreach (GameObject obj in this._activeObjs.ToArray())
            {
                KSpawnPool.Instance._spawnObjects[obj].Despawn();
            }
        }

        public void Update()
        {
            while (this._despawnObjs.Count > 0)
            {
                this._inactiveObjs.Push(this._despawnObjs.Pop());
            }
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

    private KSpawnPool.SpawnTable GetSpawnTable(GameObject prefab)
    {
        KSpawnPool.SpawnTable spawnTable;
        // A table is created on the first request for a prefab and added to _allSpawnTable, which
        // LateUpdate and DespawnAll walk.
        if (!this._spawnTables.TryGetValue(prefab, out spawnTable))
        {
            spawnTable = new KSpawnPool.SpawnTable(prefab);
            this._spawnTables[prefab] = spawnTable;
            this._allSpawnTable.Add(spawnTable);
        }
        return spawnTable;
    }

    private void DoPreSpawn(GameObject prefab, int count)
    {
        this.GetSpawnTable(prefab).PreSpawn(count);
    }

    private void DoDespawn(GameObject gameObj)
    {
        // A null object is ignored.
        if (gameObj == null)
        {
            return;
        }
        KSpawnPool.SpawnObject spawnObject;
        if (this._spawnObjects.TryGetValue(gameObj, out spawnObject))
        {
            spawnObject.Despawn();
        }
        else
        {
            // An object with no SpawnObject entry was not made by this pool, so it is destroyed
            // instead of pooled.
            Destroy(gameObj);
        }
    }

    private void DoDespawnTable(KSpawnPool.SpawnTable spawnTable)
    {
        spawnTable.DespawnAll();
    }

    private void DoDespawnAll()
    {
        foreach (KSpawnPool.SpawnTable spawnTable in this._allSpawnTable)
        {
            this.DoDespawnTable(spawnTable);
        }
    }

    private void DoReplace(GameObject prefab, GameObject newPrefab)
    {
        // The original table is stored only on the first Replace, so after repeated replacements
        // Revert still returns to it.
        if (!this._disusedSpawnTables.ContainsKey(prefab))
        {
            this._disusedSpawnTables[prefab] = this.GetSpawnTable(prefab);
        }
        // After this, spawning prefab gives instances of newPrefab. The original table stays in
        // _allSpawnTable, so its objects are still recycled and despawned.
        this._spawnTables[prefab] = this.GetSpawnTable(newPrefab);
    }

    private void Awake()
    {
        KSpawnPool.Instance = this;
        this._allSpawnTable = new List<KSpawnPool.SpawnTable>();
        this._spawnTables = new Dictionary<GameObject, KSpawnPool.SpawnTable>();
        this._disusedSpawnTables = new Dictionary<GameObject, KSpawnPool.SpawnTable>();
        this._spawnObjects = new Dictionary<GameObject, KSpawnPool.SpawnObject>();
    }

    private void OnEnable()
    {
        // This runs on every enable. PreSpawn only fills up to the requested count, so re-enabling
        // adds nothing to tables that already hold that many.
        foreach (KSpawnPool.PreSpawnParams p in this.preSpawnParams)
        {
            this.DoPreSpawn(p.prefab, p.count);
        }
    }

    private void OnDisable()
    {
        // Disabling despawns the active objects of every table in _allSpawnTable, including tables
        // in use only through Replace.
        this.DoDespawnAll();
    }

    private void LateUpdate()
    {
        if (!this._needUpdate)
        {
            return;
        }
        this._needUpdate = false;
        foreach (KSpawnPool.SpawnTable spawnTable in this._allSpawnTable)
        {
            spawnTable.Update();
        }
    }

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        // Callers must handle a null return when the prefab's table is full.
        return KSpawnPool.Instance.GetSpawnTable(prefab).Spawn(position, rotation);
    }

    public static void Despawn(GameObject obj)
    {
        KSpawnPool.Instance.DoDespawn(obj);
    }

    public static void Despawn<T>(T obj) where T : Component
    {
        if (obj != null)
        {
            KSpawnPool.Despawn(obj.gameObject);
        }
    }

    public static void DespawnTable(KSpawnPool.SpawnTable spawnTable)
    {
        KSpawnPool.Instance.DoDespawnTable(spawnTable);
    }

    public static void DespawnAll()
    {
        KSpawnPool.Instance.DoDespawnAll();
    }

    public static void Replace(GameObject prefab, GameObject otherPrefab)
    {
        KSpawnPool.Instance.DoReplace(prefab, otherPrefab);
    }

    public static void Revert(GameObject prefab)
    {
        KSpawnPool.SpawnTable spawnTable;
        // For a prefab that was never replaced nothing is found and nothing changes.
        if (KSpawnPool.Instance._disusedSpawnTables.TryGetValue(prefab, out spawnTable))
        {
            KSpawnPool.Instance._spawnTables[prefab] = spawnTable;
            KSpawnPool.Instance._disusedSpawnTables.Remove(prefab);
        }
    }

    

}

/*
 * Pulls collectable items toward the player while a timed or unlimited magnet is active. Each
 * in-game fixed step spends time and adds every scene KItemCollectable within the attract radius
 * to a tracked list. It then moves each tracked item toward the player and hands items inside
 * collectRadius to the game mode to collect. Items leave the list only through
 * RemoveObjectFromAbsorbArray or ResetMagnetFunc.
 */
using System.Collections.Generic;
using UnityEngine;

public class KFuncMagnet : KFunc
{
    public static KFuncMagnet Instance;
    public float collectRadius;
    public float attractSpeed;

    float _attractRadius;
    /// <summary>
    /// Items stay tracked after they leave the attract radius and keep moving while the magnet
    /// runs.
    /// </summary>
    List<KItemCollectable> _collectObjects = new List<KItemCollectable>();
    float _attractDuration;
    bool _enableInfinityTime = false;

    public float attractRadius
    {
        set { _attractRadius = value; }
    }

    public float attractDuration
    {
        set { _attractDuration = value; }
    }

    public bool enableInfinityTime
    {
        set { _enableInfinityTime = value; }
    }

    /// <summary>
    /// Adds to the current value, so increases stack on whatever attractRadius last set.
    /// </summary>
    public void AddAttractRadius(float radius)
    {
        _attractRadius += radius;
    }

    public void AddAttractDuration(float durationIncrease)
    {
        _attractDuration += durationIncrease;
    }
	
	public void RemoveObjectFromAbsorbArray(KItemCollectable objectToRemove) {
		if (objectToRemove != null) {
			_collectObjects.Remove(objectToRemove);
		}
	}

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        // holds, with its time, while the mode is not in game (paused, over)
        if ((!_enableInfinityTime && _attractDuration <= 0) || !KIGameMode.Instance.isInGame)
        {
            return;
        }
        // With infinite time on, the duration still falls below zero, so turning infinite time off
        // then stops the magnet at once.
        _attractDuration -= Time.fixedDeltaTime;
        Transform player = KPlayer.Instance.transform;
        foreach (KItemCollectable item in FindObjectsOfType<KItemCollectable>())
        {
            if (Vector3.Distance(item.transform.position, player.position) <= _attractRadius)
            {
                Attract(item);
            }
        }
        // A copy is iterated so the list may change during the loop, as
        // RemoveObjectFromAbsorbArray does. Each step moves an item attractSpeed times the step,
        // e.g. 10 × 0.02 = 0.2 units.
        foreach (KItemCollectable item in _collectObjects.ToArray())
        {
            item.transform.position = Vector3.MoveTowards(item.transform.position, player.position, attractSpeed * Time.fixedDeltaTime);
            if (Vector3.Distance(item.transform.position, player.position) <= collectRadius)
            {
                ((KGameModeRelay)KIGameMode.Instance).CollectPlayer(item);
            }
        }
    }

    public void Attract(KItemCollectable collection)
    {
        if (!_collectObjects.Contains(collection))
        {
            _collectObjects.Add(collection);
        }
    }

    public void ResetMagnetFunc()
    {
        _attractDuration = 0;
        _enableInfinityTime = false;
        _collectObjects.Clear();
    }
}

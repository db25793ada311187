using System.Collections.Generic;
using UnityEngine;

public class KFuncMagnet : KFunc
{
    public static KFuncMagnet Instance;
    public float collectRadius;
    public float attractSpeed;

    float _attractRadius;
    /// <summary>
    /// Created with the object, so the list is never null.
    /// </summary>
    List<KItemCollectable> _collectObjects = new List<KItemCollectable>();
    float _attractDuration;
    bool _enableInfinityTime = false;

    public float attractRadius
    {
        set { }
    }

    public float attractDuration
    {
        set { }
    }

    public bool enableInfinityTime
    {
        set { }
    }

    public void AddAttractRadius(float radius)
    {
    }

    public void AddAttractDuration(float durationIncrease)
    {
    }
	
	/// <summary>
	/// Null is skipped; List.Remove drops only the first match and does nothing if the item is
	/// absent.
	/// </summary>
	public void RemoveObjectFromAbsorbArray(KItemCollectable objectToRemove) {
		if (objectToRemove != null) {
			_collectObjects.Remove(objectToRemove);
		}
	}

    void Awake()
    {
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

    }

    public void Attract(KItemCollectable collection)
    {
    }

    public void ResetMagnetFunc()
    {
    }
}

using UnityEngine;

/// <summary>
/// Unity adds an AudioSource automatically wherever this component is added.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class KPlayerSound : MonoBehaviour
{	
	/// <summary>
	/// Use this for initialization
	/// </summary>
    void Start()
    {
    }

	/// <summary>
	/// Update is called once per frame
	/// </summary>
    void Update()
    {
    }
}

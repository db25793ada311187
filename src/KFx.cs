/*
 * Keeps a reference to the ParticleSystem that RequireComponent guarantees is on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class KFx : MonoBehaviour
{
	public ParticleSystem particle;

	void Awake()
	{
		particle = GetComponent<ParticleSystem>();
	}
}

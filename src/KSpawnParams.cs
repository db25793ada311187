using UnityEngine;

// Spawn a sound or play audio as you please
public class KSpawnParams : MonoBehaviour
{
}

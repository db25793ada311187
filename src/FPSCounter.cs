/*
 * Empty component, listed in the editor's add-component menu under Utilities/HUDFPS.
 */
using UnityEngine;

[AddComponentMenu("Utilities/HUDFPS")]
public class FPSCounter : MonoBehaviour
{
}

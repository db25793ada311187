/*
 * Base component that carries a funcName string; KFuncManager gathers its subclasses.
 */
using UnityEngine;

public class KFunc : MonoBehaviour
{
	public string funcName;
}

using UnityEngine;

/// <summary>
/// 绳索转向: when the player passes it on the rope, the rope mode may change way
/// </summary>
public class KTriggerChangeWay : MonoBehaviour
{
	bool _passed;
	
	void Update()
	{
		KMoveRope rope = KIMove.Instance as KMoveRope;
		if (!_passed && rope != null && rope.KPC.transform.position.x >= transform.position.x)
		{
			_passed = true;
			rope.ChangeWayEvent(this);
		}
	}
}

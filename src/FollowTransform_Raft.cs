/*
 * Before each position write, snaps spawnerParent to the raft center pivot, so that sync happens
 * only on frames when this object actually moves.
 */
using UnityEngine;

public class FollowTransform_Raft : FollowTransform
{
    [SerializeField]
    private Transform raftCenterPivot;

    [SerializeField]
    private Transform spawnerParent;
	
	protected override void SetPosition(Vector3 position)
	{
        this.spawnerParent.position = this.raftCenterPivot.position;
        base.SetPosition(position);
    }
}

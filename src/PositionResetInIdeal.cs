/*
 * On entering the state it turns off root motion and snaps the object to its local origin with
 * zero rotation. Root motion is turned back on when the state exits.
 */
using UnityEngine;

public class PositionResetInIdeal : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Debug.Log("here");
        animator.applyRootMotion = false;
        animator.gameObject.transform.localPosition= new Vector3(0, 0, 0);
        animator.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.applyRootMotion = true;
    }

}

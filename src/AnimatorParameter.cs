/*
 * Fires Animator triggers and holds one optional callback that runs at the next OnAnimationEnd,
 * which animation events call.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimatorParameter : MonoBehaviour
{

    private Animator animator;
    private UnityAction callback;
        
    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void SetTrigger( string trigger, UnityAction callback = null )
    {
        animator.SetTrigger( trigger );
        // A later SetTrigger replaces a pending callback, so only the most recent one can run.
        this.callback = callback;
    }

    public void ResetTrigger( string trigger )
    {
        animator.ResetTrigger( trigger );
        // Resetting the trigger also drops the pending callback, so the next OnAnimationEnd runs
        // nothing.
        callback = null;
    }

    public void OnAnimationEnd()
    {
        // The callback is cleared before running so repeated animation events fire it only once.
        if ( callback != null )
        {
            var onEnd = callback;
            callback = null;
            onEnd();
        }
    }

}

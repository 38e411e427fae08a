/*
 * Awake draws one random Offset and one random Speed from the inspector ranges and writes them as
 * float parameters on this object's Animator.
 */
using UnityEngine;
using GGJ22.Utils;

public class AnimatorOffset : MonoBehaviour
{

    private Animator animator;

    public MinMaxValue offset = new MinMaxValue( 0.0f, 1.0f );
    public MinMaxValue speed = new MinMaxValue( 0.8f, 1.0f );

    private void Awake()
    {
        animator = GetComponent<Animator>();
        animator.SetFloat( "Offset", offset.Random() );
        animator.SetFloat( "Speed", speed.Random() );
    }

}

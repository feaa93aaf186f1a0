/*
 * When the base animation finishes, sets the somersault trigger one time in ten: Random.Range(0,
 * 100) returns 0 to 99, and only 0 to 9 pass.
 */
using UnityEngine;

public class NewTourSurfingSyacho : common_Controller
{
    public Animator animator;

    public  void    OnBaseAnimationFinished()
    {
        if ( Random.Range( 0, 100 ) < 10 )
        {
            animator.SetTrigger( "Somersault" );
        }
    }
}

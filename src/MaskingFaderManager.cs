/*
 * Plays two masking faders together. Fade-in sets both to flipped before playing, while fade-out
 * plays them with whatever flip they already have. OnGUI draws two test buttons in the top-left
 * corner that trigger each direction.
 */
using UnityEngine;

public class MaskingFaderManager : MonoBehaviour
{
    public MaskingFaderBehaviour MF_1;
    public MaskingFaderBehaviour MF_2;

    public void onFadeBehaviourStart( bool fade_in )
    {
        if ( fade_in )
        {
            if ( MF_1 )
            {
                MF_1._flip = true;
            }

            if ( MF_2 )
            {
                MF_2._flip = true;
            }
        }

        OnStartAnimation();
    }

    public void onFadeBehaviourComplete()
    {

    }

    public void OnStartAnimation()
    {
        if ( MF_1 )
        {
            MF_1.play();
        }

        if ( MF_2 )
        {
            MF_2.play();
        }
    }

    void OnGUI()
    {
        if ( GUI.Button( new Rect( 0, 0, 100, 100 ), "fade out" ) )
        {
            onFadeBehaviourStart( false );
        }

        if ( GUI.Button( new Rect( 0, 120, 100, 100 ), "fade in" ) )
        {
            onFadeBehaviourStart( true );
        }
    }

    public void PlayCinema()
    {
        GOCinemaTimeline.Play( "Take1", false );
    }
}

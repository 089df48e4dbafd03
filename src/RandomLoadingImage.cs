/*
 * Fills the loading screen. Start picks a picture for the current map, either at random from that
 * map's array or a fixed one, and shows a random tip that TextRolling swaps about every ten
 * seconds with alpha fades. The ending map shows its own picture, hides the tip and starts no
 * rolling.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class RandomLoadingImage : MonoBehaviour
{
    // load한 이미지얻어온다. 
    public Texture[] mb1Images;
    public Texture[] mb2Images;
    public Texture[] nbImages;
    public Texture[] hallImages;
    public Texture[] MazeImages;
    public Texture Ceramic;
    public Texture Ending;

    public RawImage _loading_image;

    //랜덤 텍스트 출력
    public Text[] _texts;
    /// <summary>
    /// Seconds since the tip last changed; reset to zero on each swap.
    /// </summary>
    float loadingTime = 0;

    void Start()
    {
        if ( Global.playerInfo.mapID == MapType.Ending  )
        {
            _loading_image.texture = Ending;
            _texts[1].gameObject.SetActive(false);
        }
        else
        {
            if ( Global.playerInfo.mapID == MapType.MainBuilding1 )
            {
                // Random.Range with ints excludes the upper bound, so any index in the array can
                // come out. An empty array gives 0, and the indexing then throws.
                int image_random = Random.Range( 0, mb1Images.Length );
                _loading_image.texture = mb1Images[ image_random ];
            }
            else if ( Global.playerInfo.mapID == MapType.MainBuilding2 )
            {
                int image_random = Random.Range( 0, mb2Images.Length );
                _loading_image.texture = mb2Images[ image_random ];
            }
            else if ( Global.playerInfo.mapID == MapType.NewBuilding )
            {
                int image_random = Random.Range( 0, nbImages.Length );
                _loading_image.texture = nbImages[ image_random ];
            }
            else if ( Global.playerInfo.mapID == MapType.Hall )
            {
                int image_random = Random.Range( 0, hallImages.Length );
                _loading_image.texture = hallImages[ image_random ];
            }
            else if ( Global.playerInfo.mapID == MapType.Maze )
            {
                int image_random = Random.Range( 0, MazeImages.Length );
                _loading_image.texture = MazeImages[ image_random ];
            }
            else if ( Global.playerInfo.mapID == MapType.Ceramic )
            {
                _loading_image.texture = Ceramic;
            }
            else
            {
                // Maps without a case fall back to the ending picture but still show tips.
                Utils.WDLogger.LogWarning("LoadingImage case Missing...");
                _loading_image.texture = Ending;
            }


            // Tip keys run from UI_LOADING_COMMENT_1 to UI_LOADING_COMMENT_29, since 30 is
            // excluded.
            int text_random = Random.Range( 1, 30 );
            _texts[1].text = Global.stringManager.GetString("UI_LOADING_COMMENT_" + text_random.ToString());

            StartCoroutine( "TextRolling" );
        }
    }

    IEnumerator TextRolling()
    {
        // One frame passes before time starts counting.
        yield return null;

        while ( true )
            
        {
            loadingTime += Time.deltaTime;

            // Checked once per frame, so the swap happens on the first frame past ten seconds.
            if ( loadingTime > 10.0f )
            {
                Coroutine fadeOut = StartCoroutine( FadeTextToZeroAlpha( 0.5f, _texts[1] ) );

                int text_random = Random.Range( 1, 30 );
                _texts[1].text = Global.stringManager.GetString("UI_LOADING_COMMENT_" + text_random.ToString());

                StopCoroutine(fadeOut);

                StartCoroutine(FadeTextToFullAlpha(0.5f, _texts[1]));
               
                loadingTime = 0;
            }
          

            yield return null;
        }
        
    }
    public IEnumerator FadeTextToFullAlpha(float t, Text i)
    {
        i.color = new Color(i.color.r, i.color.g, i.color.b, 0);
        while (i.color.a < 1.0f)
        {
            // Alpha rises by deltaTime / t each frame, so a t of 0.5 takes about half a second,
            // and the last step can overshoot 1.
            i.color = new Color(i.color.r, i.color.g, i.color.b, i.color.a + (Time.deltaTime / t));
            yield return null;
        }
    }
    public IEnumerator FadeTextToZeroAlpha(float t, Text i)
    {
        i.color = new Color(i.color.r, i.color.g, i.color.b, 1);
        while (i.color.a > 0.0f)
        {
            i.color = new Color(i.color.r, i.color.g, i.color.b, i.color.a - (Time.deltaTime / t));
            yield return null;
        }
    }
}

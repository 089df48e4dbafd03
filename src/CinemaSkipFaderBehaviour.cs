/*
 * Fades an image in, holds it opaque for one second, fades it out and then deactivates its own
 * object. StartFade reactivates the object at zero alpha when needed and restarts the coroutine. A
 * call made mid-fade therefore resumes from the current alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CinemaSkipFaderBehaviour : MonoBehaviour {

	public Image image;
	public float speed = 1f;
	void Awake()
	{
		if (image != null)
		{
            Color c = image.color;
            c.a = 0;
            image.color = c;
		}
	}

	public void StartFade()
	{
		if (image == null)
		{
			return;
		}

		if(gameObject.activeSelf == false)
		{
            var color = image.color;
            color.a = 0;
            image.color = color;
			gameObject.SetActive(true);
		}

		StopCoroutine("CoroutineUpdate");
		StartCoroutine("CoroutineUpdate");
	}
	
	IEnumerator CoroutineUpdate()
	{
		yield return null;

        Color c = image.color;
		while(c.a < 1f)
		{
			// With speed 1 each fade takes about one second, and speed 2 halves that.
			c.a = Mathf.Min(c.a + Time.deltaTime * speed, 1f);
			image.color = c;
			yield return null;
		}
       
        c.a = 1f;
        image.color = c;

        //stay: 1 sec
        yield return new WaitForSeconds(1f);

       
		while(c.a > Mathf.Epsilon)
		{
            
			c.a = Mathf.Max(c.a-Time.deltaTime * speed,0);
			image.color = c;
			yield return null;
		}

        c.a = 0f;
        image.color = c;

		this.gameObject.SetActive(false);
	}
}

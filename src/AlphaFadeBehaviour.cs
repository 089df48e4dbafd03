/*
 * Fades all child renderers in or out by moving one shared alpha value each frame, capped at each
 * renderer's alpha as captured on the first fade. The first fade also swaps every material to
 * _change_shader and keeps the old shaders, which are put back after a fade only when invert is
 * set. A fade out ends by disabling the renderers. The Q and E keys start fades from the keyboard.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AlphaFadeBehaviour : MonoBehaviour
{
    public float _fade_time = 1.0f;
    public Shader _change_shader;
    private Shader[] _store_shader;
    private Color[] _store_colors;

	public bool invert = false;

	float max_alpha()
	{
		float ret = 0;
		Renderer[] temp_renders = GetComponentsInChildren<Renderer>();
		foreach ( Renderer render in temp_renders ){
			ret = Mathf.Max( ret, render.material.color.a );
		}
		return ret;
	}
	
	IEnumerator FadeSequence( float fading_time ){
		bool fading_out = fading_time < 0.0f;
		// The sign of fading_time sets the direction: with _fade_time 0.5 the speed is 2 per
		// second, or -2 when fading out, so a full fade takes about half a second.
		float fading_out_speed = 1.0f / fading_time;
		Renderer[] renderer_objects = GetComponentsInChildren<Renderer>();
		if (_store_colors == null)
		{
			// store colors
			_store_colors = new Color[ renderer_objects.Length ];
			_store_shader = new Shader[ renderer_objects.Length ];
			for ( int i = 0; i < renderer_objects.Length; ++i ) {
				_store_shader[ i ] = renderer_objects[i].material.shader;
				renderer_objects[i].material.shader = _change_shader;
				_store_colors[ i ] = renderer_objects[i].material.color;
			}
		}


		for ( int i = 0; i < renderer_objects.Length; ++i ) {
			renderer_objects[i].enabled = true;
		}
		float alpha_value = max_alpha();
		while( alpha_value >= 0.0f && fading_out || alpha_value <= 1.0f && !fading_out ){
			alpha_value += Time.deltaTime * fading_out_speed;
			for ( int i = 0; i < renderer_objects.Length; ++i ) {
				Color color = _store_colors != null ? _store_colors[i] : renderer_objects[i].material.color;
				// Alpha never exceeds the colour stored at the first fade, so fading in brings
				// renderers back to that alpha and no higher.
				color.a = Mathf.Min( color.a, alpha_value );
				color.a = Mathf.Clamp( color.a, 0.0f, 1.0f );
				renderer_objects[i].material.SetColor("_Color",color);
			}
			yield return null;
		}
		if ( fading_out ){
			for ( int i = 0; i < renderer_objects.Length; ++i ) {
				renderer_objects[i].enabled = false;
			}
		}

		if ( invert ) 
		{
			for ( int i = 0; i < renderer_objects.Length; ++i ) {
				renderer_objects[i].material.shader = _store_shader[ i ];
			}
		}
	}

	public void fade_type( string type )
	{
		if ( type == "in" )
		{
			// Stopping first keeps only one fade running on these renderers.
			StopAllCoroutines();
			StartCoroutine( "FadeSequence", _fade_time );
		}
		else if ( type == "out" )
		{
			StopAllCoroutines();
			StartCoroutine( "FadeSequence", -_fade_time );
		}
	}

	void Update () {
		if ( Input.GetKeyDown ( KeyCode.Q ) ){
			if( invert )
				fade_type( "out" );
			else
				fade_type( "in" );
		}
		if ( Input.GetKeyDown ( KeyCode.E ) ){
			if( invert )
				fade_type( "in" );
			else
				fade_type( "out" );
		}
	}
}

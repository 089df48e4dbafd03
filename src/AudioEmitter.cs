/*
 * Places and levels an occluded 3D sound. SoundManager adds it to a ThreeD slot whose sound uses
 * occlusion, and it stays idle until SoundSource.Play calls EnableEmitter. From then on, each frame,
 * it follows ParentTransformCache (or the position the sound started at) and checks the line to
 * the AudioListener. A clear line plays at the slot's volume from the source. A line blocked by
 * AudioOccluders first looks for a way round through the AudioOccluderPoints of the listener's
 * AudioOccluderZone: the sound is then heard from that point's direction at the length of the way
 * round, at full volume. With no way round, the volume drops to the product of the occluders'
 * Permeation. The volume moves toward its target at VOLUME_SPEED per second and is left to the slot
 * while it fades out. Deactivating the slot makes the emitter idle again.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioEmitter : MonoBehaviour
{
	/// <summary>
	/// A full swing from silent to full volume takes half a second.
	/// </summary>
	private const float VOLUME_SPEED = 2.0f;
	
	/// <summary>
	/// Caps the hits one check sees; trigger volumes on the line take places too.
	/// </summary>
	private const int HIT_BUFFER_SIZE = 16;
	
	[SerializeField]
	private LayerMask m_LayerMask = Physics.DefaultRaycastLayers;
	
	private Transform m_ParentTransformCache;
	private Transform m_TransformCache;
	private AudioSource m_AudioSource;
	private Sound.SoundSource m_SoundSource;
	private AudioListener m_Listener;
	private RaycastHit[] m_HitArray = new RaycastHit[HIT_BUFFER_SIZE];
	private Vector3 m_OriginPosition;
	private float m_BaseVolume;
	private bool m_IsEmitting;
	
	/// <summary>
	/// The object the sound comes from; null keeps the position the sound started at.
	/// </summary>
	public Transform ParentTransformCache
	{
		get { return m_ParentTransformCache; }
		set { m_ParentTransformCache = value; }
	}
	
	/// <summary>
	/// Takes the AudioSource's current volume as the unoccluded volume and places the sound at once.
	/// </summary>
	public void EnableEmitter()
	{
		m_TransformCache = transform;
		m_AudioSource = GetComponent<AudioSource>();
		m_SoundSource = GetComponent<Sound.SoundSource>();
		m_OriginPosition = m_TransformCache.position;
		m_BaseVolume = m_AudioSource.volume;
		m_IsEmitting = true;
		
		UpdateEmitter(true);
	}
	
	void OnDisable()
	{
		m_IsEmitting = false;
		m_ParentTransformCache = null;
	}
	
	void Update()
	{
		if (m_IsEmitting)
		{
			UpdateEmitter(false);
		}
	}
	
	private void UpdateEmitter(bool immediate)
	{
		// A destroyed parent leaves the sound where it was last.
		if (m_ParentTransformCache != null)
		{
			m_OriginPosition = m_ParentTransformCache.position;
		}
		
		Vector3 position = m_OriginPosition;
		float targetVolume = m_BaseVolume;
		
		if (m_Listener == null || !m_Listener.isActiveAndEnabled)
		{
			m_Listener = FindObjectOfType<AudioListener>();
		}
		
		if (m_Listener != null)
		{
			Vector3 listenerPosition = m_Listener.transform.position;
			float permeation = GetPermeation(m_OriginPosition, listenerPosition);
			if (permeation < 1.0f)
			{
				Vector3 portalPosition;
				float pathLength;
				if (FindPath(m_OriginPosition, listenerPosition, out portalPosition, out pathLength))
				{
					// Heard from the point's direction, as far away as the way round is long.
					position = listenerPosition + (portalPosition - listenerPosition).normalized * pathLength;
				}
				else
				{
					targetVolume = m_BaseVolume * permeation;
				}
			}
		}
		
		m_TransformCache.position = position;
		
		// While the slot fades out or stops, the volume is its own.
		if (m_SoundSource != null && m_SoundSource.state != Sound.SoundSource.PlayState.Playing)
		{
			return;
		}
		
		m_AudioSource.volume = immediate ? targetVolume : Mathf.MoveTowards(m_AudioSource.volume, targetVolume, VOLUME_SPEED * Time.deltaTime);
	}
	
	/// <summary>
	/// 1 when no AudioOccluder is on the line, otherwise the product of the Permeation of each one
	/// hit. The parent's own colliders do not count.
	/// </summary>
	private float GetPermeation(Vector3 start, Vector3 end)
	{
		float distance = (end - start).magnitude;
		if (distance <= 0.0f)
		{
			return 1.0f;
		}
		
		float permeation = 1.0f;
		int hitCount = AudioOccluderUtil.CheckOccluders(start, end, distance, m_LayerMask, 0.0f, ref m_HitArray);
		for (int i = 0; i < hitCount; ++i)
		{
			Transform hitTransform = m_HitArray[i].transform;
			if (m_ParentTransformCache != null && hitTransform.IsChildOf(m_ParentTransformCache))
			{
				continue;
			}
			
			AudioOccluder occluder = hitTransform.GetComponent<AudioOccluder>();
			if (occluder)
			{
				permeation *= Mathf.Clamp01(occluder.Permeation);
			}
		}
		return permeation;
	}
	
	/// <summary>
	/// The shortest way from start to the listener through one point of the listener's zone: the
	/// listener hears the point, and start reaches the point or the point's linked point. Each
	/// check uses the point's own layer mask.
	/// </summary>
	private bool FindPath(Vector3 start, Vector3 listenerPosition, out Vector3 portalPosition, out float pathLength)
	{
		portalPosition = listenerPosition;
		pathLength = float.MaxValue;
		
		AudioOccluderZone zone;
		if (!AudioOccluderZoneManager.FindAudioOccluderZone(listenerPosition, out zone))
		{
			return false;
		}
		
		for (int i = 0; i < zone.AudioPointList.Count; ++i)
		{
			AudioOccluderPoint point = zone.AudioPointList[i];
			if (point == null || !point.isActiveAndEnabled)
			{
				continue;
			}
			
			Vector3 pointPosition = GetPosition(point);
			if (AudioOccluderUtil.CheckOccluder(pointPosition, listenerPosition, point.LayerMask, 0.0f, ref m_HitArray))
			{
				continue;
			}
			
			float length = Vector3.Distance(listenerPosition, pointPosition);
			if (!AudioOccluderUtil.CheckOccluder(start, pointPosition, point.LayerMask, 0.0f, ref m_HitArray))
			{
				length += Vector3.Distance(pointPosition, start);
			}
			else
			{
				AudioOccluderPoint linked = point.LinkedPoint;
				if (linked == null || !linked.isActiveAndEnabled)
				{
					continue;
				}
				
				Vector3 linkedPosition = GetPosition(linked);
				if (AudioOccluderUtil.CheckOccluder(start, linkedPosition, linked.LayerMask, 0.0f, ref m_HitArray))
				{
					continue;
				}
				length += Vector3.Distance(pointPosition, linkedPosition) + Vector3.Distance(linkedPosition, start);
			}
			
			if (length < pathLength)
			{
				pathLength = length;
				portalPosition = pointPosition;
			}
		}
		
		return pathLength < float.MaxValue;
	}
	
	private static Vector3 GetPosition(AudioOccluderPoint point)
	{
		return (point.TransformCache != null) ? point.TransformCache.position : point.transform.position;
	}
}

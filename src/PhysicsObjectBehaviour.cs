/*
 * Gives a rigidbody a starting velocity and plays a collision sound on impact, but only once
 * loading is complete, while no cinema is playing, and at most once per 0.3 unscaled seconds.
 */
using UnityEngine;

public class PhysicsObjectBehaviour : MonoBehaviour
{
    // attribute
    public Vector3 initVelocity = Vector3.zero;
    public string collisionSound = string.Empty;
    
    private Rigidbody rigidbody;
    private float timeThreadhold = 0.0f;
    
    void Awake()
    {
        rigidbody = GetComponent<Rigidbody>();
    }
    
    void Start()
    {
        if(rigidbody != null)
        {
            rigidbody.velocity = initVelocity;
        }
    }
    
    void OnCollisionEnter(Collision collision)
    {
        if(rigidbody == null || Time.unscaledTime < timeThreadhold) return;
        if(GameManager.instance == null || !GameManager.isLoadingComplete || GameManager.instance.isCinemaPlaying) return;
        
        // Comparing squared values avoids a square root; contacts slower than the sleep threshold
        // neither play a sound nor start the cooldown.
        if(rigidbody.velocity.sqrMagnitude > Physics.sleepThreshold * Physics.sleepThreshold)
        {
            if(!string.IsNullOrEmpty(collisionSound))
            {
                Global.soundManager.PlayAudioSFX(collisionSound, string.Empty, transform.position);
            }
            timeThreadhold = Time.unscaledTime + 0.3f;
        }
    }
}

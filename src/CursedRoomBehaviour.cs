/*
 * Plays a cursed-room sequence. OnStart shows the gold effect and the room and starts two
 * coroutines: one pushes the listed rigidbodies toward the effect's centre, the other pulses the
 * light between color1 and color2. OnStart also sets dissolve, so Update raises the room
 * material's _DissolvePower. OnEnd stops those coroutines and flips invert, so Update lowers the
 * value to zero and hides both objects, and it starts a one-second fade of the light. isStart
 * blocks repeated starts and is cleared only after that fade.
 */
using UnityEngine;
using System.Collections;

public class CursedRoomBehaviour : MonoBehaviour
{
    public GameObject goldEffect;
    public GameObject cursedRoom;

    public Color color1 = Color.white;
    public Color color2 = Color.black;
    public float speed = 1.0f;
    public Light light;
    [HideInInspector]
    public new Renderer renderer;

    Color lightColor = Color.white;

    public Rigidbody[] objects;
    public float force = 10f;
    public float torque = 10f;

    private bool isStart;
    Material material;
    public bool invert;
    public float dissolveSpeed = 2.0f;
    float sliceAmount;
    bool dissolve;

    void Awake()
    {
        // renderer.material gives this renderer its own material instance, so changing
        // _DissolvePower does not affect other renderers that share the asset.
        renderer = cursedRoom.GetComponent<Renderer>();
        if (renderer != null)
        {
            material = renderer.material;
            material.SetFloat("_DissolvePower", 0f);
        }

        if (light != null)
            lightColor = light.color;
    }

    public void OnStart()
    {
        if (isStart)
            return;
        
        goldEffect.SetActive(true);
        cursedRoom.SetActive(true);
        
        StartCoroutine("CoroutinePhysx");
        StartCoroutine("CoroutineLight");

        isStart = true;
        invert = false;
        sliceAmount = 0f;
        dissolve = true;
    }

    public void OnEnd()
    {
        if (!isStart)
            return;
        
        invert = true;
        dissolve = true;
        
        StopAllCoroutines();
        StartCoroutine("CoroutineEnd");
    }

    void Update()
    {
        if (dissolve)
        {
            if (invert)
            {
                // Falls at 2 per second, scaled by sin(0.9), about 0.783; from the 0.65 cap, where
                // sliceAmount is about 0.83, it reaches zero after roughly 0.4 seconds.
                sliceAmount -= Time.deltaTime * 2.0f;
                material.SetFloat("_DissolvePower", Mathf.Sin(0.9f)* sliceAmount);
                
                if (material.GetFloat("_DissolvePower") <= 0.0f)
                {
                    dissolve = false;
                    material.SetFloat("_DissolvePower", 0.0f);
                    
                    goldEffect.SetActive(false);
                    cursedRoom.SetActive(false);
                }
            }
            else 
            {
                // Rises at 1.5 per second, so 0.65 is reached after about 0.55 seconds from zero.
                // Only the material value is clamped, not sliceAmount, so any overshoot carries
                // into the fall.
                sliceAmount += Time.deltaTime * 1.5f;
                material.SetFloat("_DissolvePower", Mathf.Sin(0.9f) * sliceAmount);

                if (material.GetFloat("_DissolvePower") >= 0.65f)
                {
                    dissolve = false;
                    material.SetFloat("_DissolvePower", 0.65f);
                }
            }
        }
    }

    IEnumerator CoroutinePhysx()
    {
        yield return null;
        
        Vector3 center = GameHelper.ProjectPlaneXZ(goldEffect.transform.position);
        
        while (true)
        {
            for (int i=0; i<objects.Length; ++i)
            {
                if (objects[i].isKinematic == false)
                {
                    Vector3 pos = GameHelper.ProjectPlaneXZ(objects[i].transform.position);
                    
                    // Moves the impulse point 0.5 units off-centre in x and z, so the upward
                    // impulse tips the body as well as lifting it.
                    pos.x += Random.Range(0, 2) > 0 ? -0.5f : 0.5f;
                    pos.z += Random.Range(0, 2) > 0 ? -0.5f : 0.5f;
                    
                    objects[i].AddForceAtPosition(Vector3.up * torque * Random.Range(0.8f, 1.2f), pos, ForceMode.Impulse);
                    
                    // Horizontal vector toward the centre. Once the body is within 0.8 units it
                    // turns kinematic and is moved by the else branch instead.
                    pos = GameHelper.ProjectPlaneXZ(center - objects[i].transform.position);

                    objects[i].AddForce(pos.normalized * force);
                    
                    if (pos.sqrMagnitude < 0.8f * 0.8f)
                        objects[i].isKinematic = true;
                }
                else
                {
                    // Eases toward a point one unit below the centre, covering about 5% of the
                    // remaining distance per frame at 60 fps.
                    objects[i].transform.position = Vector3.Lerp(objects[i].transform.position, center - (Vector3.up),
                        Time.deltaTime * 3f);
                }
            }
            yield return null;
        }
    }

    IEnumerator CoroutineLight()
    {
        yield return null;

        if (renderer == null || material == null)
            yield break;

        Color color = Color.white;

        while (true)
        {
            renderer.lightmapIndex = 65535;

            // Ratio swings between 0 and 1; with speed 1 one full pulse takes about 6.3 seconds,
            // and a ratio of 0.5 gives the midpoint of the two colours.
            float ratio = (0.5f + 0.5f * Mathf.Sin(Time.time*speed));
            
            color.r = color1.r + (color2.r - color1.r) * ratio;
            color.g = color1.g + (color2.g - color1.g) * ratio;
            color.b = color1.b + (color2.b - color1.b) * ratio;
            color.a = color1.a + (color2.a - color1.a) * ratio;

            light.color = color;
            
            yield return null;
        }
    }

    IEnumerator CoroutineEnd()
    {
        yield return null;

        if (renderer == null || material == null)
            yield break;

        Color color = Color.white;
        
        float time = 0f;
        // Runs for about one second, scaling the same pulse colour by GameHelper.Pow2 of the
        // fraction of that second still left.
        while ((time += Time.deltaTime) < 1.0f)
        {
            renderer.lightmapIndex = 65535;

            float ratio = (0.5f + 0.5f * Mathf.Sin(Time.time * speed));
            float invPow2 = GameHelper.Pow2(1f - time);

            color.r = (color1.r + (color2.r - color1.r) * ratio) * invPow2;
            color.g = (color1.g + (color2.g - color1.g) * ratio) * invPow2;
            color.b = (color1.b + (color2.b - color1.b) * ratio) * invPow2;
            color.a = (color1.a + (color2.a - color1.a) * ratio) * invPow2;

            light.color = color;
            
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        // Cleared half a second after the fade, so OnStart calls before then are ignored.
        isStart = false;
    }
}

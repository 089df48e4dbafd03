/*
 * Blends a shared window material between three preset property sets, read from the default,
 * drizzle and heavy rain materials, whenever a rain state change event arrives. Update moves a
 * lerp factor from 0 to 1 over m_WindowStateChangeSpeed seconds and writes the blended values into
 * m_DefaultSharedMaterial. At 1 the target becomes the new start. Every frame it also advances a
 * run time by the current rain speed and writes it to the material. Every renderer using that
 * material sees these changes.
 */
using UnityEngine;

public class WindowGlass : MonoBehaviour
{
    [SerializeField]
    Material m_DefaultSharedMaterial;

    [SerializeField]
    Material m_DefaultMat;
    [SerializeField]
    Material m_DrizzleRainMat;
    [SerializeField]
    Material m_HeavyRainMat;

    float m_RainSpeed;
    float m_LerpT;
    bool m_Update;

    RainWindowMatProperties mDefaultMatValue;
    RainWindowMatProperties mNormalMatValue;
    RainWindowMatProperties mHeavyMatValue;

    RainWindowMatProperties mCurrentMatValue;
    RainWindowMatProperties mChangeMatValue;

    /// <summary>
    /// Keeps growing for as long as the component updates.
    /// </summary>
    float m_RunTime;

    /// <summary>
    /// Indexes into propertyNames, and Max is that array's length. A new property needs an entry in
    /// both, in the same order.
    /// </summary>
    enum Property
    {
        MainColor,
        SpecColor,
        ReflectColor,
        Shininess,
        RainPower,
        RainSpeed,
        RainTilingX,
        RainTilingY,
        Fallow,
        Level,
        WaterContrast,
        RunTime,
        Max,
    }

    class RainWindowMatProperties
    {
        public static readonly string[] propertyNames = new string[(int)Property.Max]
        {
            "_Color",
            "_SpecColor",
            "_ReflectColor",
            "_Shininess",
            "_RainPower",
            "_RainSpeed",
            "_RainTilingX",
            "_RainTilingY",
            "_fallow",
            "_level",
            "_WaterContrast",
            "_RunTime",
        };

        public Color color;
        public Color specColor;
        public Color reflectColor;
        public float shininess;
        public float rainPower;
        public float rainSpeed;
        public float rainTilingX;
        public float rainTilingY;
        public float fallow;
        public float level;
        public float waterContrast;

        /// <summary>
        /// Snapshots every property except run time, which only Update writes.
        /// </summary>
        public RainWindowMatProperties(Material mat)
        {
            color = mat.GetColor(propertyNames[(int)Property.MainColor]);
            specColor = mat.GetColor(propertyNames[(int)Property.SpecColor]);
            reflectColor = mat.GetColor(propertyNames[(int)Property.ReflectColor]);
            shininess = mat.GetFloat(propertyNames[(int)Property.Shininess]);
            rainPower = mat.GetFloat(propertyNames[(int)Property.RainPower]);
            rainSpeed = mat.GetFloat(propertyNames[(int)Property.RainSpeed]);
            rainTilingX = mat.GetFloat(propertyNames[(int)Property.RainTilingX]);
            rainTilingY = mat.GetFloat(propertyNames[(int)Property.RainTilingY]);
            fallow = mat.GetFloat(propertyNames[(int)Property.Fallow]);
            level = mat.GetFloat(propertyNames[(int)Property.Level]);
            waterContrast = mat.GetFloat(propertyNames[(int)Property.WaterContrast]);
        }
    }

    [SerializeField]
    private float m_WindowStateChangeSpeed = 5.0f;

    void Awake()
    {
        mDefaultMatValue = new RainWindowMatProperties(m_DefaultMat);
        mNormalMatValue = new RainWindowMatProperties(m_DrizzleRainMat);
        mHeavyMatValue = new RainWindowMatProperties(m_HeavyRainMat);

        // Both start at the default preset, so the first write applies it unchanged and sets
        // m_RainSpeed from it.
        mCurrentMatValue = mDefaultMatValue;
        mChangeMatValue = mDefaultMatValue;

        UpdateMaterialProperties();
    }

    private void OnEnable()
    {
        EventDispatcher.AddEventListener("rain_state_change_event", OnRainStateChange);
    }

    private void OnDisable()
    {
        EventDispatcher.RemoveEventListener("rain_state_change_event", OnRainStateChange);
    }

    public void OnRainStateChange(EventObject e)
    {
        var rainState = (ERainState)e.Data;
        switch (rainState)
        {
            case ERainState.Normal:
                mChangeMatValue = mNormalMatValue;
                break;
            case ERainState.Heavy:
                mChangeMatValue = mHeavyMatValue;
                break;
            default:
                mChangeMatValue = mDefaultMatValue;
                break;
        }

        // A change arriving mid-blend re-reads the start values from the shared material. The new
        // blend therefore begins at what is shown now instead of jumping.
        if (m_Update)
            mCurrentMatValue = new RainWindowMatProperties(m_DefaultSharedMaterial);
        m_Update = true;
        m_LerpT = 0.0f;
    }

    private void Update()
    {
        if (m_Update)
        {
            // With the default 5 and about 60 frames per second, each frame adds about 0.0033, so
            // a blend ends after about 300 frames, or 5 seconds.
            m_LerpT += (Time.deltaTime / m_WindowStateChangeSpeed);
            UpdateMaterialProperties();

            // m_LerpT can pass 1 on the last frame. Lerp clamps it, so that frame writes the
            // target values exactly.
            if(m_LerpT >= 1.0f)
            {
                mCurrentMatValue = mChangeMatValue;
                m_Update = false;
            }
        }

        // UpdateMaterialProperties refreshes m_RainSpeed, so during a blend the run time speeds up
        // or slows with the blended rain speed.
        m_RunTime += (Time.deltaTime * m_RainSpeed);
        m_DefaultSharedMaterial.SetFloat(RainWindowMatProperties.propertyNames[(int)Property.RunTime], m_RunTime);
    }

    private void UpdateMaterialProperties()
    {
        m_DefaultSharedMaterial.SetColor(RainWindowMatProperties.propertyNames[(int)Property.MainColor], Color.Lerp(mCurrentMatValue.color, mChangeMatValue.color, m_LerpT));
        m_DefaultSharedMaterial.SetColor(RainWindowMatProperties.propertyNames[(int)Property.SpecColor], Color.Lerp(mCurrentMatValue.specColor, mChangeMatValue.specColor, m_LerpT));
        m_DefaultSharedMaterial.SetColor(RainWindowMatProperties.propertyNames[(int)Property.ReflectColor], Color.Lerp(mCurrentMatValue.reflectColor, mChangeMatValue.reflectColor, m_LerpT));
        m_DefaultSharedMaterial.SetFloat(RainWindowMatProperties.propertyNames[(int)Property.Shininess], Mathf.Lerp(mCurrentMatValue.shininess, mChangeMatValue.shininess, m_LerpT));
        m_DefaultSharedMaterial.SetFloat(RainWindowMatProperties.propertyNames[(int)Property.RainPower], Mathf.Lerp(mCurrentMatValue.rainPower, mChangeMatValue.rainPower, m_LerpT));
        m_DefaultSharedMaterial.SetFloat(RainWindowMatProperties.propertyNames[(int)Property.RainSpeed], Mathf.Lerp(mCurrentMatValue.rainSpeed, mChangeMatValue.rainSpeed, m_LerpT));
        m_DefaultSharedMaterial.SetFloat(RainWindowMatProperties.propertyNames[(int)Property.RainTilingX], Mathf.Lerp(mCurrentMatValue.rainTilingX, mChangeMatValue.rainTilingX, m_LerpT));
        m_DefaultSharedMaterial.SetFloat(RainWindowMatProperties.propertyNames[(int)Property.RainTilingY], Mathf.Lerp(mCurrentMatValue.rainTilingY, mChangeMatValue.rainTilingY, m_LerpT));
        m_DefaultSharedMaterial.SetFloat(RainWindowMatProperties.propertyNames[(int)Property.Fallow], Mathf.Lerp(mCurrentMatValue.fallow, mChangeMatValue.fallow, m_LerpT));
        m_DefaultSharedMaterial.SetFloat(RainWindowMatProperties.propertyNames[(int)Property.Level], Mathf.Lerp(mCurrentMatValue.level, mChangeMatValue.level, m_LerpT));
        m_DefaultSharedMaterial.SetFloat(RainWindowMatProperties.propertyNames[(int)Property.WaterContrast], Mathf.Lerp(mCurrentMatValue.waterContrast, mChangeMatValue.waterContrast, m_LerpT));

        // Reads back the blended rain speed just written, for the run time step in Update.
        m_RainSpeed = m_DefaultSharedMaterial.GetFloat(RainWindowMatProperties.propertyNames[(int)Property.RainSpeed]);
    }
}

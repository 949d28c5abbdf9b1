/*
 * Drives a radial indicator: range sets the diameter's scale and angle shifts the helper's texture
 * vertically, each reapplied in Update only after its value changes.
 */
using UnityEngine;

public class RadialAngler : MonoBehaviour
{
    public Transform diameter;
    public SkinnedMeshRenderer helper;
    public float angle = 360.0f;
    float oldAngle = 360.0f;
    public float range = 1.0f;
    float oldRange = 1.0f;

    // Use this for initialization
    void Start()
    {
        // Scale is twice range on every axis, so range 1 gives scale 2.
        diameter.localScale = new Vector3(1.0f, 1.0f, 1.0f) * range * 2.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (oldAngle != angle)
        {
            // Maps angle to a vertical offset: 360 gives 0, 180 gives 0.25, and 0 gives 0.5.
            float angleFromTexture = 0.5f - angle * (1.0f / 720.0f);
            Vector2 textureOffset = new Vector2(0.0f, angleFromTexture);
            helper.material.SetTextureOffset("_MainTex", textureOffset);
            oldAngle = angle;
        }

        if (oldRange != range)
        {
            diameter.localScale = new Vector3(1.0f, 1.0f, 1.0f) * range * 2.0f;
            oldRange = range;
        }
    }
}

/*
 * Sets every clip listed in name on this object's Animation component to play five times faster.
 */
using UnityEngine;

public class AnimationSpeedController : MonoBehaviour
{
    public Animation anim;
    public string[] name;
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animation>();
        for (int i = 0; i < name.Length; i++)
        {
            anim[name[i]].speed = 5f;
        }
    }
}

/*
 * Plays a timed intro: vs is hidden at start, both character animations begin after one second,
 * and vs appears 1.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationHandler : MonoBehaviour
{
    public GameObject vs, spartan, ninja, audioManager;
    void Start()
    {
        vs.SetActive(false);
        // Started by name, so this string must match the coroutine method's name exactly.
        StartCoroutine("startAnimation");

    }
    void Update()
    {

    }
    IEnumerator startAnimation()
    {
        yield return new WaitForSeconds(1);
        spartan.GetComponent<Animation>().Play("spartanAnimation");
        ninja.GetComponent<Animation>().Play("NinjaAnimation");
        yield return new WaitForSeconds(1.5f);
        vs.SetActive(true);
        audioManager.GetComponent<AudioManagerScript>().enabled = true;
    }
}

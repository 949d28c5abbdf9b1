/*
 * Plays one-shot sound effects through this object's AudioSource and toggles sound on or off,
 * swapping the mute button's sprite to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManagerScript : MonoBehaviour
{
    public AudioClip buttonClickSound, playerTurnSound, illegalMoveSound, checkMateSound;
    public Sprite muteSprite, unMuteSprite;
    public Button soundBg;
    public bool soundFlag = true;
    void Start()
    {

    }
    public void playbuttonClickSound()
    {
        // PlayOneShot at full volume lets clips overlap without cutting off one already playing.
        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClickSound, 1.0F);
    }
    public void playplayerTurnSound()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(playerTurnSound, 1.0F);
    }
    public void playillegalMoveSound()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(illegalMoveSound, 1.0F);
    }
    public void playcheckMateSound()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(checkMateSound, 1.0F);
    }
    public void soundOnOfff()
    {
        // Each call flips soundFlag; muting disables the AudioSource found on this object or a
        // parent, which silences every clip it plays, while overrideSprite shows the mute icon.
        if (soundFlag)
        {
            soundBg.GetComponent<Button>().image.overrideSprite = muteSprite;
            transform.GetComponentInParent<AudioSource>().enabled = false;
            soundFlag = false;
        }
        else if (!soundFlag)
        {
            soundBg.GetComponent<Button>().image.overrideSprite = unMuteSprite;
            transform.GetComponentInParent<AudioSource>().enabled = true;
            soundFlag = true;
        }
    }
}

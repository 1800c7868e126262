/*
 * Keeps two sound toggle objects matched to GameManager.key_sound: Start shows the stored state,
 * and each click handler plays a button sound, swaps the visible object and flips the value.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class SoundMenu : MonoBehaviour
{

    public GameObject soundON, soundOff;
    void Start()
    {


        // Any value other than 1, including 0, shows the off object.
        if (GameManager.key_sound == 1)
        {
            soundON.SetActive(true);
            soundOff.SetActive(false);
        }
        else
        {
            soundON.SetActive(false);
            soundOff.SetActive(true);
        }
    }


    /// <summary>
    /// Pressing the visible on object switches sound off by storing 0.
    /// </summary>
    void OnclickSoundOn()
    {
        AudioController.Instance.SoundbuttonAll();
        soundON.SetActive(false);
        soundOff.SetActive(true);
        GameManager.key_sound = 0;
    }
    void OnclickSoundOff()
    {
        AudioController.Instance.SoundbuttonAll();

        soundON.SetActive(true);
        soundOff.SetActive(false);
        GameManager.key_sound = 1;
    }
}

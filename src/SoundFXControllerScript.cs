/*
 * Plays the shoot, whistle and goal clips as one-shots through an AudioSource found in Start, so
 * the public methods need Start to have run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class SoundFXControllerScript : MonoBehaviour
{
    AudioSource allFX;

    public AudioClip shoot;
    public AudioClip whistle;
    public AudioClip goal;

    // Use this for initialization
    void Start()
    {
        allFX = FindObjectOfType<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void shootFX()
    {
         allFX.PlayOneShot(shoot);
    }

    public void whistleFX()
    {
        allFX.PlayOneShot(whistle);
    }

    public void goalFX()
    {
        allFX.PlayOneShot(goal);
    }
}

/*
 * Awake publishes this component as Instance, through which other scripts play the click
 * AudioSource.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioSource click;

    void Awake()
    {
        Instance = this;
    }

    public void PlayClickSound()
    {
        click.Play();
    }
}

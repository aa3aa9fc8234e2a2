/*
 * Singleton that plays a single sound effect on request.
 */
using UnityEngine;
using RalveDex;

public class Owii : MonoSingleton<Owii>
{
    public AudioSource click;

    public static void Play()
    {
        // Stop then Play restarts the clip from its start on every call.
        Owii.Instance.click.Stop();
        Owii.Instance.click.Play();
    }

}

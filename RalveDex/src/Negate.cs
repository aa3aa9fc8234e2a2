/*
 * Singleton that plays a single sound effect on request.
 */
using UnityEngine;
using RalveDex;

public class Negate : MonoSingleton<Negate>
{
    public AudioSource click;

    public static void Play()
    {
        // Stopping first makes the clip restart from the beginning even if it is still playing.
        Negate.Instance.click.Stop();
        Negate.Instance.click.Play();
    }

}

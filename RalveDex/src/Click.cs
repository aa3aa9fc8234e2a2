/*
 * Restarts the singleton's click sound from its beginning on each Play call.
 */
using RalveDex;
using UnityEngine;

public class Click : MonoSingleton<Click>
{
    public AudioSource click;

    public static void Play()
    {
        Instance.click.Stop();
        Instance.click.Play();
    }
}

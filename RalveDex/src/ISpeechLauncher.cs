/*
 * Declares one parameterless callback, OnSpeechClosed, that implementing types must provide.
 */
using UnityEngine;

public interface ISpeechLauncher
{
	void OnSpeechClosed();
}

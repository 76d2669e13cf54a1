// Stand-in for the audio toolkit's AudioController (a device, not rebuilt): prints what it is asked.
using System;

public class AudioController
{
	public static AudioController Instance { get; } = new AudioController();

	public static void Play(string audioID) => Console.WriteLine("sound: " + audioID);
	public static void PlayMusic(string audioID) => Console.WriteLine("music: " + audioID);
	public static void StopMusic() => Console.WriteLine("music stopped");
	/// <summary>
	/// This only prints; the toolkit fades the music out over fadeOut seconds.
	/// </summary>
	public static void StopMusic(float fadeOut) => Console.WriteLine("music stopped in " + fadeOut + " s");
	public static void PauseMusic() => Console.WriteLine("music paused");
	public static void UnpauseMusic() => Console.WriteLine("music resumed");
	public static void PauseAll() => Console.WriteLine("audio paused");
	public static void UnpauseAll() => Console.WriteLine("audio resumed");
}

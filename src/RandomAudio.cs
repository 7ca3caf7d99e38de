using System;
using UnityEngine;

/// <summary>Plays a random selection a passed sound set.</summary>
public class RandomAudio
{
  private const float VOL_LOW_RANGE = 0.5f;
  private const float VOL_HIGH_RANGE = 1.0f;
  private const float PITCH_LOW = 0.9f;
  private const float PITCH_HIGH = 1.1f;

  /// <summary>Plays a random audio source from the passed AudioClip array. Has different volume and pitch levels associated with it.</summary>
  /// <param name="source">The AudioSource to play with.</param>
  /// <param name="sounds">A list of sounds to randomly play from.</param>
  public static void Play(AudioSource source, AudioClip[] sounds) {
    // Don't want low volume
    float volume = UnityEngine.Random.Range(VOL_LOW_RANGE, VOL_HIGH_RANGE);
    // Each play also sets source.pitch, and the new pitch stays on the source afterwards.
    float pitch = UnityEngine.Random.Range(PITCH_LOW, PITCH_HIGH);

    source.pitch = pitch;
    // An empty sounds array throws here. Range with int bounds excludes the upper value, so every
    // index is valid.
    source.PlayOneShot(sounds[UnityEngine.Random.Range(0, sounds.Length)], source.volume * volume);
  }
}

using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
  /// <summary>Constants for actions.</summary>
  private enum Action {
    None,
    FadeIn,
    FadeOut,
  };

  /// <summary>Singleton instance that is never destroyed.</summary>
  private static MusicPlayer gInstance;

  /// <summary>The initial song to play.</summary>
  public AudioClip initSong;

  /// <summary>Component responsible for playing music.</summary>
  private AudioSource _source;

  /// <summary>The action to perform.</summary>
  private Action _action;

  /// <summary>The time to fade in or out in seconds.</summary>
  public float fadeTime = 1.0f;

  /// <summary>Accessor for the singleton.</summary>
  /// <returns>The singleton.</returns>
  public static MusicPlayer instance {
    get {
      return gInstance;
    }
  }

  /// <summary>Plays the passed song.</summary>
  public static void PlaySong(AudioClip song) {
    if(gInstance != null) {
      gInstance.Play(song);
    }
  }

  /// <summary>Fades in the currently playing song.</summary>
  public static void FadeInSong() {
    if(gInstance != null) {
      gInstance.FadeIn();
    }
  }

  /// <summary>Fades out the currently playing song.</summary>
  public static void FadeOutSong() {
    if(gInstance != null) {
      gInstance.FadeOut();
    }
  }

  /// <summary>Sets the currently playing song's new volume.</summary>
  /// <param name="volume">The new volume.</param>
  public static void SetSongVolume(float volume) {
    if(gInstance != null) {
      gInstance.StopFade();
      gInstance.SetVolume(volume);
    }
  }

  /// <summary>Restarts the current song.</summary>
  public static void RestartSong() {
    if(gInstance != null) {
      gInstance.Restart();
    }
  }

  /// <summary>Stops the current song.</summary>
  public static void StopSong() {
    if(gInstance != null) {
      gInstance.Stop();
    }
  }

  private void Awake() {
    _source = GetComponent<AudioSource>();
    if(gInstance != null && gInstance != this) {
      Destroy(gameObject);
      // The surviving player switches to this scene's initSong. Play returns early if that song is
      // already playing, so the music continues without a restart.
      gInstance.Play(initSong);
      return;
    }

    gInstance = this;
    Play(initSong);
    DontDestroyOnLoad(gameObject);
  }

  private void Start() {
    // Input validation.
    if(fadeTime < 0.0f) {
      Debug.LogWarning("Invalid fade time specified! Being set to 0.0s.");
      fadeTime = 0.0f;
    }
  }

  void Update() {
    switch(_action) {
      case Action.FadeOut:
        // Volume drops linearly, reaching zero after fadeTime seconds. A fadeTime of 0 gives an
        // infinite step, and Max clamps the volume to 0 at once.
        _source.volume = Mathf.Max(0.0f, _source.volume - (Time.deltaTime / fadeTime));
        if(_source.volume <= 0.0f) {
          _action = Action.None;
        }
        break;
      case Action.FadeIn:
        _source.volume = Mathf.Min(1.0f, _source.volume + (Time.deltaTime / fadeTime));
        if(_source.volume >= 1.0f) {
          _action = Action.None;
        }
        break;
      case Action.None:
      default:
        break;
    }
  }

  /// <summary>Plays the passed song.</summary>
  public void Play(AudioClip song) {
    // First, check to see if it's the song already playing; a stopped song starts again.
    if(_source.isPlaying && _source.clip != null && song.name == _source.clip.name) {
      return;
    }

    // Next, check our state to see if we're playing a song.
    if(_source.isPlaying) {
      _source.Stop();
      _source.clip = null;
    }

    // Now play the song.
    _source.clip = song;
    _source.Play();
  }

  /// <summary>Fades out the currently playing song.</summary>
  public void FadeOut() {
    // Set the max volume to 1.0f - this is the default volume.
    _source.volume = 1.0f;
    _action = Action.FadeOut;
  }

  /// <summary>Fades in the currently playing song, starting from silence.</summary>
  public void FadeIn() {
    // Start the volume at 0.0f.
    _source.volume = 0.0f;
    _action = Action.FadeIn;
  }

  /// <summary>Stops the current fade.</summary>
  public void StopFade() {
    _action = Action.None;
  }

  /// <summary>Sets the current song's volume.</summary>
  /// <param name="volume">New volume.</param>
  public void SetVolume(float volume) {
    _source.volume = volume;
  }

  /// <summary>Restarts the current song.</summary>
  public void Restart() {
    // Only a song that is currently playing is restarted.
    if(_source.isPlaying) {
      _source.Stop();
      _source.Play();
    }
  }

  /// <summary>Stops the current song from playing.</summary>
  public void Stop() {
    _source.Stop();
  }
}

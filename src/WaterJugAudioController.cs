/*
 * Plays a consume sound through this object's AudioSource, via RandomAudio.Play, whenever a 2D
 * trigger tagged Water enters its collider.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaterJugAudioController : MonoBehaviour {
    private AudioSource _source;

    public AudioClip[] consumeSounds = new AudioClip[3];

    // Use this for initialization
    void Start () {
        // Caches the source once, so the trigger handler depends on Start having run first.
        _source = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Water"))
        {
            RandomAudio.Play(_source, consumeSounds);

        }
    }

    
}

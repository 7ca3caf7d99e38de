/*
 * Reacts to the first catch by either a guard or an enemy: it spawns caughtDeathObject at this
 * object's position facing the same way, hides this object's renderer, fades out the music and
 * queues the caught sound for the next Update. Both static events are subscribed in Start and
 * removed in OnDestroy.
 */
using UnityEngine;

public class CaughtScript : MonoBehaviour
{
    public GameObject caughtDeathObject;
    public float caughtSoundDelay = 2.0f;
    public AudioClip caughtSound;

    private Animator _deathRenderer;
    /// <summary>
    /// Held so that OnDestroy removes the very delegate instances that Start added.
    /// </summary>
    private GuardController.OnCaughtListener _onGuardCaughtListener;
    private EnemyController.OnCaughtListener _onEnemyCaughtListener;
    private bool _wasCaught = false;
    private bool _playCaughtSound = false;

    // Use this for initialization
    void Start()
    {
        _onGuardCaughtListener = OnCaught;
        _onEnemyCaughtListener = OnCaught;

        GuardController.OnCaughtEvent += _onGuardCaughtListener;
        EnemyController.OnCaughtEvent += _onEnemyCaughtListener;
    }

    void Update()
    {
        // The sound starts from Update and not from OnCaught, which can run inside another
        // object's physics callback; the clip starts caughtSoundDelay seconds after that.
        if (_playCaughtSound)
        {
            AudioSource audio = GetComponent<AudioSource>();
            audio.clip = caughtSound;
            audio.PlayDelayed(caughtSoundDelay);

            _playCaughtSound = false;
        }
    }

    void OnDestroy()
    {
        GuardController.OnCaughtEvent -= _onGuardCaughtListener;
        EnemyController.OnCaughtEvent -= _onEnemyCaughtListener;
    }

    private void OnCaught(GameObject guard)
    {
        // Later catches, for example several guards seeing the player in the same step, are
        // ignored.
        if (_wasCaught)
            return;

        // Copied to the death object so its animation faces the way the player was facing.
        int direction = GetComponent<Animator>().GetInteger("Direction");

        GameObject deathObject = Instantiate(caughtDeathObject);
        deathObject.transform.position = gameObject.transform.position;

        _deathRenderer = deathObject.GetComponent<Animator>();
        _deathRenderer.SetInteger("Direction", direction);

        this.GetComponent<Renderer>().enabled = false;
        MusicPlayer.FadeOutSong();

        _wasCaught = true;
        _playCaughtSound = true;
    }
}

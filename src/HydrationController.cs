using UnityEngine;

public class HydrationController : MonoBehaviour
{
	// Smallest amount of water capacity.
	public const float MINIMUM_MAX_HYDRATION = 0.00001f;

	// The component to spawn on dehydration.
	public GameObject dehydrationDeathObject;

	// Audio source clip to play if enough time has passed to warrent the player needs to find water.
	public AudioClip criticalSound;

	// True if the player should be able to consume water while waiting, false otherwise.
	public bool consumeWhileHidden = false;


	// Clips for consuming water.
	public AudioClip[] consumeSounds = new AudioClip[3];

	// The initial maximum hydration level.
	public float initMaxHydration = 100.0f;

	// The initial hydration level. If it is equivalent to -1 then the initial hydration
	// is initialized to max hydration.
	public float initHydration = -1.0f;

	// The percentage of max hydration to give the player.
	public float waterJugHydration = 0.5f;

	// An amount of hydration to drain per unit.
	public float consumpPerUnit = 1.0f;

	// The unit or mode to use when deemining the amount of hydration to lose each frame.
	public Mode hydrationMode = Mode.Time;

	/// <summary>Constants for modes.</summary>
	public enum Mode {
		Distance,
		Time,
	};

	// The audio source for playing sounds.
	private AudioSource _source;

	// The last position.
	private Vector3 _lastPos;

	// The amount of hydration left to lose.
	private float _hydration;

	// The maximum hydration.
	private float _maxHydration;

	// True if the player is hidden, false otherwise.
	private bool _isPlayerHidden;

	// Delegate for player hide state changes.
	private StealthController.HidingMonitor _hidingMonitorDelegate;

	// Delegate for game state changes.
	private GameStateController.GameStateMonitor _gameStateMonitor;


	/// <summary>Monitor for hydration level updates.</summary>
	/// <param name="hydration">New hydration level.</param>
	/// <param name="maxHydration">New max hydration.</param>
	public delegate void HydrationLevelMonitor(float hydration, float maxHydration);

	/// <summary>Event for hydration level updates.</summary>
	public static event HydrationLevelMonitor OnHydrationLevelChanged;


	/// <summary>Gets and sets the current hydration.</summary>
	public float hydration {
		get {
			return _hydration;
		}
		set {
			// Clamped to the range 0 to maxHydration. Set maxHydration first, or a higher starting
			// value gets cut down.
			_hydration = Mathf.Min(Mathf.Max(value, 0.0f), maxHydration);

			if(OnHydrationLevelChanged != null) {
				OnHydrationLevelChanged(_hydration, _maxHydration);
			}
		}
	}

	/// <summary>Gets and set the max hydration level.</summary>
	public float maxHydration {
		get {
			return _maxHydration;
		}
		set {
			// The floor keeps maxHydration above zero, so the hydration / maxHydration ratio in
			// Update never divides by zero.
			_maxHydration = Mathf.Max(value, MINIMUM_MAX_HYDRATION);

			if(_hydration > _maxHydration) {
				_hydration = _maxHydration;
			}

			if(OnHydrationLevelChanged != null) {
				OnHydrationLevelChanged(_hydration, _maxHydration);
			}
		}
	}

	private void Start() {
		_hidingMonitorDelegate = OnPlayerHideStateChanged;
		_gameStateMonitor = OnGameStateChanged;
		StealthController.OnHidingStateChangedEvent += _hidingMonitorDelegate;
		GameStateController.OnGameStateChanged += _gameStateMonitor;

		// Max is set before hydration because the hydration setter clamps to it.
		maxHydration = Mathf.Max(initMaxHydration, MINIMUM_MAX_HYDRATION);
		// -1 means start full. This uses initMaxHydration before clamping, and the setter then
		// caps it at maxHydration.
		hydration = initHydration == -1.0f ? initMaxHydration : Mathf.Max(initHydration, 0.0f);
		_lastPos = transform.position;
		_isPlayerHidden = false;
		_source = GetComponent<AudioSource>();
	}
	
	private void Update() {
		if(GameStateController.CurrentState != GameStateController.State.Playing) {
			return;
		}

		if(consumeWhileHidden || !_isPlayerHidden) {
			// Decrease the amount of hydration.
			hydration -= CalculateDeltaUnits() * consumpPerUnit;
		} else {
			// _lastPos is refreshed while hidden, so movement made while hidden is not charged
			// once the player leaves hiding.
			_lastPos = transform.position;
		}

		// This also runs when nothing was drained this frame, so a hydration that starts at zero
		// loses the game at once.
		if(hydration <= 0) {
			GameObject obj = Instantiate(dehydrationDeathObject);
			obj.transform.position = gameObject.transform.position;
			GetComponent<Renderer>().enabled = false;

			GameStateController.CurrentState = GameStateController.State.Lost;
		} else if(!_source.isPlaying && hydration / maxHydration < 0.25f) {
			_source.loop = true;
			_source.clip = criticalSound;
			_source.Play();
		}
	}
	
	private void OnTriggerEnter2D(Collider2D other) {
		if(other.CompareTag("Water")) {
			if(_source.isPlaying) {
				_source.Stop();
			}
			// waterJugHydration is a fraction of max. For example, 0.5 with max 100 adds 50,
			// clamped at 100.
			hydration += maxHydration * waterJugHydration;
			_source.loop = false;
			RandomAudio.Play(_source, consumeSounds);
			Destroy(other.gameObject);
		}
	}

	/// <summary>
	/// The events are static, so unsubscribing stops them from calling into a destroyed object.
	/// </summary>
	private void OnDestroy() {
		StealthController.OnHidingStateChangedEvent -= _hidingMonitorDelegate;
		GameStateController.OnGameStateChanged -= _gameStateMonitor;
	}

	/// <summary>Handles player hiding state changes.</summary>
	/// <param name="player">The player.</param>
	/// <param name="hidden">True if hidden, false otherwise.</param>
	protected void OnPlayerHideStateChanged(GameObject player, bool hidden) {
		_isPlayerHidden = hidden;
	}

	/// <summary>Monitor for game state changes.</summary>
	protected void OnGameStateChanged(GameStateController.State state) {
		if(state != GameStateController.State.Playing) {
			_source.Stop();
		}
	}

	private float CalculateDeltaUnits() {
		switch(hydrationMode) {
			case Mode.Time:
				return Time.deltaTime;
			case Mode.Distance:
				// In Distance mode the drain equals world units moved since the last call.
				float magnitude = (transform.position - _lastPos).magnitude;
				_lastPos = transform.position;
				return magnitude;
		}
		return 0.0f;
	}
}

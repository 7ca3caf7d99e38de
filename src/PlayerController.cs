using UnityEngine;

public class PlayerController : MonoBehaviour
{
  // Maximum movement speed
  public float MAX_SPEED = 15.0f;

  // Max length for the direction vector
  public float MAX_DIRECTION_LENGTH = 10.0f;

  // Length of time to wait for a high impulse
  public float TIME_OUT = 0.5f;

  // Time to wait before allowing the player to move again.
  public float BUSH_MOVE_TIME_OUT = 0.1f;

  private Rigidbody2D _body;

  private float _downTime;

  private float _moveCoolDown = 0.0f;

  void Start() {
    _body = GetComponent<Rigidbody2D>();
    // MinValue makes the gap since the last press huge, so no speed boost is active at start.
    _downTime = float.MinValue;
  }

  void Update() {
    // Force a wait period if I need one
    if(_moveCoolDown > 0.0f) {
      _moveCoolDown -= Time.deltaTime;
    }
  }

  void FixedUpdate() {
    // Is the game over?
    // Skip if we're in the mid cool down...
    if(GameStateController.IsGameOver() || _moveCoolDown > 0.0f) {
      // Stop the player if we need to stop.
      _body.velocity = Vector2.zero;
      return;
    }

    // Get the direction from the input axes.
		float y = Input.GetAxis("Vertical");
		float x = Input.GetAxis("Horizontal");
    Vector2 dir = new Vector2(x, y);
    // Input below 0.05 counts as zero to ignore stick drift. Anything larger is normalized, so
    // diagonal movement is not faster.
    if(dir.magnitude < 0.05f) {
      dir = Vector2.zero;
    } else {
      dir = dir.normalized;
    }

    // Finally, move the player based on the calculated speed and position.
    _body.velocity = MAX_SPEED * dir;
  }

  void OnTriggerEnter2D(Collider2D other) {
    if (other.CompareTag("Bush")) {
      // Need to move the player to the center of the bush
      Vector3 dest = other.bounds.center;
      // The player is snapped to the bush centre, and movement is paused for BUSH_MOVE_TIME_OUT
      // seconds, counted down in Update.
      _body.position = new Vector2(dest.x, dest.y);
      _body.velocity = Vector2.zero;

      // Clear the last touch time so there isn't a high impulse
      _downTime = float.MinValue;

      // Some move cool down needs to occur
      _moveCoolDown = BUSH_MOVE_TIME_OUT;
    }
  }

  private Vector2 DetermineDirection()
  {
    Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    Vector2 myWorldPos = _body.position;
    Vector2 destPos = new Vector2(worldPos.x, worldPos.y);

    Vector2 direction = destPos - myWorldPos;
    if (direction.magnitude == 0.0f)
    {
      return Vector2.zero;
    }
    else if (direction.magnitude > MAX_DIRECTION_LENGTH)
    {
      return direction.normalized;
    }
    // Directions shorter than MAX_DIRECTION_LENGTH scale linearly. For example, 5 units away with
    // a max of 10 gives length 0.5.
    return direction / MAX_DIRECTION_LENGTH;
  }

  private float DetermineSpeedMultiplier()
  {
    float curTime = Time.fixedTime;

    if (Input.GetKeyDown(KeyCode.Space))
    {
      _downTime = curTime;
    }

    float delta = curTime - _downTime;
    // This returns 1 for TIME_OUT seconds after Space is pressed, and 0 otherwise.
    if (delta <= TIME_OUT)
    {
      return 1.0f;
    }
    return 0.0f;
  }
}

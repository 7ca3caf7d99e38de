using UnityEngine;

public class PatrolAiController : MonoBehaviour {
  /// <summary>The waypoints along a path to follow.</summary>
  public Transform[] waypoints;

  /// <summary>The index of the current waypoint.</summary>
  private int _curWaypointId;

  /// <summary>The speed to move towards the current waypoint.</summary>
  public float speed = 4.0f;

  /// <summary>The number of degrees to turn towards the current waypoint.</summary>
  public float turnSpeed = 10.0f;

  // Use this for initialization
  void Start() {
	_curWaypointId = 0;

	// Give warning about waypoints.
	if(waypoints == null || waypoints.Length == 0) {
	    Debug.LogWarning("You need to assign some waypoints within the Inspector for the PatrolAi to function correctly.");
	}
  }
	
  // Update is called once per frame
  void Update() {
  if(GameStateController.IsGameOver()) {
      return;
    }

	// Check for any waypoints.
	if(waypoints == null || waypoints.Length == 0) {
	    return;
	}

  // Calculate distance to the next waypoint.
  if(Vector2.Distance(waypoints[_curWaypointId].position, transform.position) < 0.01f) {
      ++_curWaypointId;
      if(_curWaypointId >= waypoints.Length) {
          _curWaypointId = 0;
      }
  }

  // Move towards the current waypoint.
  Vector3 wp = waypoints[_curWaypointId].position;
  MoveTowards(new Vector2(wp.x, wp.y));
  }

  /// <summary>Orients the game object towards the destination and moves it along it's path to the destination.</summary>
  /// <param name="dest">A point in 2D space.</param>
  private void MoveTowards(Vector2 dest) {
    // Step #1: Orient towards the destination. Determine if it's shortest to go clock-wise or counter clock-wise to turn towards the target.
    Vector2 transPos = new Vector2(transform.position.x, transform.position.y);

    // Determine the direction.
    Vector2 dir = dest - transPos;
    float total = dir.magnitude;
    if(dir.magnitude == 0.0f) {
      return;
    }

    // Determine the amount to move.
    Vector2 mag = Time.deltaTime * speed * dir.normalized;
    // The step is capped at the remaining distance, so the guard lands on the waypoint instead of
    // passing it.
    if(mag.magnitude > total) {
      mag = dest - transPos;
    }

    // Determine theta to turn.
    float angle = Mathf.Rad2Deg * Mathf.Atan2(mag.y, mag.x);
    // theta is the shorter way round, limited to turnSpeed * deltaTime per frame.
    float theta = Mathf.DeltaAngle(transform.rotation.eulerAngles.z, angle);
    float magTheta = turnSpeed * Time.deltaTime;

    if(Mathf.Abs(theta) > magTheta) {
      if(theta < 0.0f) {
        theta = -magTheta;
      } else {
        theta = magTheta;
      }
    }
    transform.rotation = Quaternion.Euler(0.0f, 0.0f, transform.rotation.eulerAngles.z + theta);

    // Step #2: Move towards the destination.
    transform.position += new Vector3(mag.x, mag.y, 0.0f);
  }
}

using UnityEngine;

/// <summary>
/// Keeps the camera centred on the player every frame, with a fixed z of -20 so it stays in front
/// of the 2D scene.
/// </summary>
public class CameraController : MonoBehaviour {
    public Rigidbody2D player;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update() {
        Vector3 playerPos = player.transform.position;

        transform.position = new Vector3(playerPos.x, playerPos.y, -20.0f);
	}
}

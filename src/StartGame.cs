/*************************************************
* StartGame.cs
* Starts the game: resets the timer and death counter and loads the LevelMain
* scene.
**************************************************/

using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame: MonoBehaviour
{
  public StartGame() {
	
  }
	
  // Update is called once per frame
  void Update() {
    // The timer and death counter are reset before the load, so the new level starts at zero.
    if(Input.GetKeyDown(KeyCode.Space)) {
      Timer.Reset();
	  DeathCounter.Reset();
      SceneManager.LoadScene("LevelMain");
    }
  }
}

using UnityEngine;
using UnityEngine.UI;

public class TimerTextController : MonoBehaviour
{
  /// <summary>View to write the timer to.</summary>
  private Text _view;

  void Start() {
	_view = GetComponent<Text>();
  }
	
  void Update() {
	float timer = Timer.GetElapsed();
	// The three fields show minutes, seconds and milliseconds. For example, 125.25 gives
	// "2:05.250".
	int minutes = Mathf.FloorToInt(timer / 60.0f);
	timer -= minutes * 60.0f;
	int seconds = Mathf.FloorToInt(timer);
	timer -= seconds * 1.0f;
	int milliseconds = Mathf.FloorToInt(timer * 1000.0f);
	
	string text = string.Format("{0}:{1:00}.{2:000}", 
		minutes,
		seconds,
		milliseconds);
	_view.text = text;
  }
}

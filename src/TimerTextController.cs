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
	// This divides by 60 but labels the result hours, so the three fields show minutes, seconds
	// and milliseconds. For example, 125.25 gives "2:05.250".
	int hrs = Mathf.FloorToInt(timer / 60.0f);
	timer -= hrs * 60.0f;
	int mins = Mathf.FloorToInt(timer);
	timer -= mins * 1.0f;
	int secs = Mathf.FloorToInt(timer * 1000.0f);
	
	string text = string.Format("{0}:{1:00}.{2:000}", 
		hrs,
		mins,
		secs);
	_view.text = text;
  }
}

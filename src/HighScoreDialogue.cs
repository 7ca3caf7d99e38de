using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Name entry dialog that pauses the game while it is shown.
/// </summary>
public class HighScoreDialogue : MonoBehaviour
{
    public delegate void OnSubmitDelegate(HighScoreDialogue dialog, string text);

    public event OnSubmitDelegate OnSubmitEvent;

    public GameObject dialog;
    public Text timeText;
    public InputField nameField;

    private int _deathCount;
    private float _timeScale;

    // Use this for initialization
    void Start()
    {
        // Records the time scale before Hide, which puts it back.
        _timeScale = Time.timeScale;

        Hide();
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so one press submits once.
        if (Input.GetKeyDown(KeyCode.Return) && OnSubmitEvent != null)
        {
            OnSubmitEvent(this, nameField.text);
        }
    }

    public void Show(int deathCount, float time)
    {
        // Activate the dialog
        dialog.SetActive(true);

        // Set the time text
        int minutes = Mathf.FloorToInt(time / 60f);
        time -= minutes * 60f;
        int seconds = Mathf.FloorToInt(time);
        time -= seconds * 1f;

        int milliseconds = Mathf.FloorToInt(time * 1000f);

        string deaths = deathCount == 1 ? "death" : "deaths";

        timeText.text = string.Format("{0}:{1:00}.{2:000} with {3} {4}", minutes, seconds, milliseconds, deathCount, deaths);

        // Pause the game
        _timeScale = Time.timeScale;
        Time.timeScale = 0.0f;
    }

    public void Hide()
    {
        dialog.SetActive(false);
        Time.timeScale = _timeScale;
    }
}

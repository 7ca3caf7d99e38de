using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

    void Update()
    {

        // GetKeyDown is true only on the frame the key goes down, so a key still held in the next
        // scene does not act again.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            StartTutorial();
        }
        else if (Input.GetKeyDown(KeyCode.Return))
        {
            OpenLeaderBoard();
           
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }


    public void StartTutorial()
    {
    	// The timer persists across scenes, so it is reset before a new run.
    	Timer.Reset();
        SceneManager.LoadScene("MapScene");
    }

    public void OpenLeaderBoard()
    {
    	SceneManager.LoadScene("_scenes/HighScoreTable", LoadSceneMode.Single);
    }

}

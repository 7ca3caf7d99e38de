using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

    void Update()
    {

        // GetKey is true every frame the key is held, so a held key can trigger the scene load
        // more than once.
        if (Input.GetKey(KeyCode.Space))
        {
            StartTutorial();
        }
        else if (Input.GetKey(KeyCode.Return))
        {
            OpenLeaderBoard();
           
        }
        else if (Input.GetKey(KeyCode.Escape))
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

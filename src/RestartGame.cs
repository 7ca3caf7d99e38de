/*************************************************
* RestartGame.cs
* Takes advantage of the SceneManger from Unity to load the title screen to 
* reset the game state when space is pressed.
**************************************************/

using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartGame : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // This loads by scene name, not by the "_scenes/" path used in other menus.
        if (Input.GetKey(KeyCode.Space))
        {
            SceneManager.LoadScene("TitleScreen", LoadSceneMode.Single);
        }
    }
}

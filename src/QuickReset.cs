using UnityEngine;
using UnityEngine.SceneManagement;

public class QuickReset : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Escape returns to the title screen from any scene that has this component.
        if(Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("TitleScreen", LoadSceneMode.Single);
        }
    }
}

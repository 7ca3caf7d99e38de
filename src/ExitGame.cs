using UnityEngine;

/// <summary>
/// Quits on Escape. Application.Quit does nothing in the editor.
/// </summary>
public class ExitGame : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }
	
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
            Application.Quit();
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;

public class SubMenuController : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if(Input.GetKey(KeyCode.Escape))
		{
			// Escape returns to the title screen.
			SceneManager.LoadScene("_scenes/TitleScreen", LoadSceneMode.Single);
		}
	}
}

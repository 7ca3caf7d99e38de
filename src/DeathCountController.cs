using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the run's death count, set once in Start and refreshed every frame after that.
/// </summary>
public class DeathCountController : MonoBehaviour
{
    private Text _counter;

    // Use this for initialization
    void Start()
    {
        _counter = GetComponent<Text>();
        _counter.text = DeathCounter.GetCount().ToString();
    }
	
    // Update is called once per frame
    void Update()
    {
        _counter.text = DeathCounter.GetCount().ToString();
    }
}

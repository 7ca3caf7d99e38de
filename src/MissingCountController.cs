using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the shared tally of missing people from Tombstones, refreshed every frame so it follows
/// new captures.
/// </summary>
public class MissingCountController : MonoBehaviour
{
    private Text _missingCount;

    // Use this for initialization
    void Start()
    {
        _missingCount = GetComponent<Text>();
    }
	
    // Update is called once per frame
    void Update()
    {
        int missing = Tombstones.GetDeathToll();
        string missingText = missing == 1 ? "Person" : "People";

        _missingCount.text = string.Format("{0} {1} Missing", Tombstones.GetDeathToll(), missingText);
    }
}

/*
 * Shows the death toll from Tombstones once, when started, through the text format.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DeathTollController : MonoBehaviour
{
    public string text = "{0} PEOPLE DIED TRYING TO CROSS THE BORDER";
    private Text _view;

    // Use this for initialization
    void Start()
    {
        _view = GetComponent<Text>();

        int deaths = Tombstones.GetDeathToll();

        string deathsText = string.Format(text, deaths);

        // Only the formatted string is changed, so one death reads "1 PERSON DIED TRYING TO CROSS
        // THE BORDER".
        if (deaths == 1)
        {
            deathsText = deathsText.Replace("PEOPLE", "PERSON");
        }

        _view.text = deathsText;
    }
	
    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        
    }
}

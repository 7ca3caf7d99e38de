/*
 * Gives keyboard focus to the InputField on the same object as soon as the scene starts, so the
 * player can type at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoFocus : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        var input = GetComponent<InputField>();
        input.ActivateInputField();
        input.Select();
    }
}

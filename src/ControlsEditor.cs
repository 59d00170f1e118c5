/*
 * Appends the ComputerButton text to this object's Text label once, at startup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlsEditor : MonoBehaviour
{
    public string ComputerButton;
    public string SwitchButton;
    void Start()
    {
        this.GetComponent<Text>().text += ComputerButton;
    }
}

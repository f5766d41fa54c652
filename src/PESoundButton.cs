/*
 * Shows and flips the shared sound setting: OnClick inverts PEGameSettings.instance.sound and
 * relabels the button ON or OFF.
 */
using UnityEngine;
using UnityEngine.UI;

public class PESoundButton : MonoBehaviour
{
    public Text label;

    public void UpdateValue()
    {
        label.text = PEGameSettings.instance.sound ? "ON" : "OFF";
    }

    public void OnClick()
    {
        PEGameSettings.instance.sound = !PEGameSettings.instance.sound;
        UpdateValue();
    }
}

/*
 * Shows the current and high scores. The score setter updates its label and mirrors the value into
 * PEGameSettings. OnMenu opens the pause menu and sends ShowPause to the Android activity.
 */
using UnityEngine;
using UnityEngine.UI;

public class PEGameHud : MonoBehaviour
{
    public Text scoreLabel;
    public Text highScoreLabel;
    public PEGameMenu menu;

    long _score;
    public long score
    {
        get { return _score; }
        set
        {
            if (_score == value) return;
            _score = value;
            scoreLabel.text = value.ToString();
            PEGameSettings.instance.currentScore = value;
        }
    }

    void Awake()
    {
        Restart();
    }

    public void Restart()
    {
        // _score is already 0 when Awake runs, so the setter returns early and only highScoreLabel
        // is refreshed here.
        score = 0;
        highScoreLabel.text = PEGameSettings.instance.highscore.ToString();
    }

    public void OnMenu()
    {
        menu.Appear(0.5f);
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ShowPause");
            }
        }
    }

}

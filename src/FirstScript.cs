/*
 * Shows a first-run screen whose Play button works only while the toggle is on; Play saves a flag
 * so later launches go straight to scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class FirstScript : MonoBehaviour
{
    public Toggle IsOn ;
    public Button play;
    private void Awake()
    {
        if (PlayerPrefs.GetInt("isFirst") == 1)
        {
            SceneManager.LoadScene(0);
        }
    }
    public void PlayClick()
    {
        PlayerPrefs.SetInt("isFirst", 1);
        SceneManager.LoadScene(0);
    }
    void Update()
    {
        play.interactable = IsOn.isOn;
    }
    public void Privace()
    {
        Application.OpenURL("http://203.0.113.10/x1/askj.html");
    }
}

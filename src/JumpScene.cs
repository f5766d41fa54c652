/*
 * Button handlers that either save the PlayerPrefs key "aaa" and load SampleScene, or pass a
 * request by name to the current Android activity through UnityPlayer. jump2 only sends its
 * request to the activity. jump2CallBack waits two seconds before Gojump2 sets "aaa" to 0 and
 * reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class JumpScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void Jump()
    {
       
        // Jump stores 1 and Gojump2 stores 0 under the same key before loading the same scene.
        PlayerPrefs.SetInt("aaa", 1);
        SceneManager.LoadScene("SampleScene");
        // LoadScene does not replace this scene until the frame ends, so the Android call below
        // still runs.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ChaPing");
            }
        }

    }
    public void jump2()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("jumpShowVD");
            }
        }

    }
 
    public void Gojump2()
    {
        PlayerPrefs.SetInt("aaa", 0);
        SceneManager.LoadScene("SampleScene");
        Debug.Log("增加球数");
    }
    public void jump2CallBack()
    {

    // Invoke finds Gojump2 by its name on this component, so renaming that method silently breaks
    // the delayed reload.
    Invoke("Gojump2", 2);
    }
    public void MoreGame()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("MoreGame");
            }
        }
    }
    public void yinsi()
    {
        Application.OpenURL("https://privacy.example/x1/njmksite.html");
    }
    public void CCTS()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("CCTS");
            }
        }
    }
}

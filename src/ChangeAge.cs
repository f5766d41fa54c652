using UnityEngine;
using UnityEngine.UI;


public class ChangeAge : MonoBehaviour
{
    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // This call returns nothing, so the label changes only when AgeCallBack is
                // invoked.
                jo.Call("ChangeAgeText");
            }
        }

    }
    /// <summary>
    /// Copies the given string onto the label unchanged.
    /// </summary>
    public void AgeCallBack(string text)
    {
        this.text.text = text;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

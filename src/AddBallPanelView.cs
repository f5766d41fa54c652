using UnityEngine;
using UnityEngine.UI;


public class AddBallPanelView : MonoBehaviour
{
    public Button YesBtn;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The panel is hidden first, so it is already gone if the Java bridge below throws.
    /// </summary>
    public void ButtonClick()
    {
       gameObject.SetActive(false);

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
            }
        }
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }
}

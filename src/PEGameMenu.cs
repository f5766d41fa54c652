/*
 * Pause menu built on a CanvasGroup. The enable property shows or hides it, toggles input, sets
 * Time.timeScale to 0 and pauses rotate. Appear enables at once, then fades in the background and
 * slides the content to destination. Disappear plays those tweens in reverse and disables only
 * after the content slide completes. The tweens ignore time scale, so they still play while the
 * game is frozen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PEGameMenu : MonoBehaviour
{
    public Transform destination;
    public GameObject content;
    public PERotate rotate;
    public PEGamePlay gamePlay;
    public PEGameTheme gameTheme;
    public PESoundButton soundButton;

    Image _image;
    Vector3 _startPosition;
    CanvasGroup _canvasGroup;


    bool _enable;
    public bool enable
    {
        get { return _enable; }
        set
        {
            if (value == _enable) return;

            _enable = value;
            _canvasGroup.interactable = value;
            _canvasGroup.blocksRaycasts = value;
            _canvasGroup.alpha = value ? 1 : 0;
            Time.timeScale = value ? 0 : 1;
            rotate.pause = value;
        }
    }

    public void ExitGame()
    {
        Application.Quit();
    }
    public void Menu()
    {
        SceneManager.LoadScene(0);
    }
    void Awake()
    {
        // Stored once so Content(false) can return the panel to its starting height.
        _startPosition = content.transform.position;
        _canvasGroup = GetComponent<CanvasGroup>();
        _image = GetComponent<Image>();
    }

    public virtual void Appear(float a = 0.5f)
    {
        soundButton.UpdateValue();

        enable = true;
        Background(true, a);
        Content(true);
    }

    public virtual void Disappear()
    {
        Background(false, 0.5f);
        Content(false).setOnComplete(()=>
        {
            enable = false;
        });
    }

    #region Private Methods
    protected LTDescr Background(bool e, float a = 0.5f)
    {
        // setRecursive(false) fades only this object's Image, not its children. The argument a is
        // the visible alpha, such as 0.5.
        return LeanTween.alpha(transform as RectTransform, e ? a : 0, 0.2f).setRecursive(false).setIgnoreTimeScale(true);
    }
    protected LTDescr Content(bool e)
    {
        // Showing targets destination's position; hiding returns to the position saved in Awake.
        float y = e ? destination.position.y : _startPosition.y;
        return LeanTween.moveY(content, y, 0.26f).setEaseInOutSine().setIgnoreTimeScale(true);
    }
    #endregion

    #region Button Methods
    public void OnNewGame()
    {
        // cancelAll stops every running LeanTween, including any menu tween in progress, before
        // Restart runs and the new Disappear tweens begin.
        LeanTween.cancelAll();
        gamePlay.Restart();
        Disappear();
    }

    public virtual void OnSound()
    {

    }

    public void OnResume()
    {
        Disappear();
    }

    public void OnTheme()
    {
        gameTheme.Appear(0.8f);
    }
    #endregion
}

/*
 * Turns a UI slider into a cue-strike control. Pressing starts value tracking and turns off
 * rotate. Dragging copies the normalized value into _value and cue.value. Releasing tweens the
 * slider back to zero and animates the cue with the captured value. The cue then calls
 * gamePlay.CueForce(value * force), or turns rotate back on when the pull was 0.05 or less. The
 * enable property slides and fades the panel in or out through LeanTween.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PECueForce : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public PECue cue;
    public PERotate rotate;
    public PEGamePlay gamePlay;

    [Range(0.1f, 1)]
    public float speed;
    public float force;
    Slider _slider;
    float _value;
    int _releaseCount;
    /// <summary>
    /// Starts true so slider changes before any press, and the reset tween's own updates, are
    /// ignored.
    /// </summary>
    bool _disableValueChanged = true;
    Vector2 _startPosition;
    RectTransform _rect;
    CanvasGroup _canvasGroup;
    bool _enable = true;
    public bool enable
    {
        get { return _enable; }
        set
        {
            if (_enable == value) return;
            _enable = value;
            _slider.interactable = value;
            if (value) Show();else Hide();
        }
    }

    void Awake()
    {
        _canvasGroup = GetComponent<CanvasGroup>();
        _rect = transform as RectTransform;
        _startPosition = transform.position;
        _slider = GetComponent<Slider>();
    }

    void ResetAction()
    {
        _disableValueChanged = true;
        // Duration grows with distance so the slider returns at a steady speed: value 0.5 at speed
        // 0.25 takes 2 seconds.
        var duration = _slider.value/speed;
        LeanTween.value(gameObject, _slider.value, 0, duration)
            .setOnUpdate((float v) =>
        {
            _slider.value = v;
        });
    }

    #region IPointerDownHandler, IPointerUpHandler

    public void OnPointerDown(PointerEventData eventData)
    {
        _disableValueChanged = false;
        rotate.enable = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _releaseCount++;
       
        // _releaseCount goes back to 0 on every third release.
        if (_releaseCount == 3)
        {
            print("1");
            _releaseCount = 0;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
            }

            }

        }

        ResetAction();

        // Copied into a local because _value is cleared below, while the callback runs later and
        // must see this release's pull.
        var temp = _value;
        cue.Animate(_value , () =>
        {
            if (temp > 0.05f)
            {
                gamePlay.CueForce(temp * force);
            }
            else
            {
                rotate.enable = true;
            }
        });
        _value = 0;
    }

    #endregion

    public void OnValueChanged(Slider slider)
    {
        if (_disableValueChanged) return;
        _value = slider.normalizedValue;
        cue.value = slider.normalizedValue;
    }

    void Show(bool animate = true)
    {
        Action(_startPosition.x, 1f, 0.4f, animate);
    }

    void Hide(bool animate = true)
    {
        // Shifts the panel left by a hundredth of its width as it fades out.
        Action(_startPosition.x - _rect.sizeDelta.x / 100, 0, 0.4f, animate);
    }

    void Action(float x, float alpha, float duration, bool animate = true)
    {
        if (animate)
        {
            LeanTween.moveX(gameObject, x, duration);
            LeanTween.alphaCanvas(_canvasGroup, alpha, duration);

        }
        else
        {
            _rect.position = new Vector3(x, _rect.position.y);
            _canvasGroup.alpha = alpha;
        }
    }
}

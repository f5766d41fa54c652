// Stand-in for Unity's rendering, audio and UI components (UnityEngine, UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.Events). Nothing is drawn or heard: a Text whose text changes
// prints "NAME: text" and a sound played prints "sound: NAME".
using System;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// volumeScale is ignored, and a disabled source still prints. Unity plays nothing from a
        /// disabled AudioSource.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Console.WriteLine("sound: " + clip.name);
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        Action<T> _listeners;
        public void AddListener(Action<T> call) => _listeners += call;
        public void Invoke(T value) => _listeners?.Invoke(value);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        [SerializeField] string _text = "";

        public string text
        {
            get => _text;
            set
            {
                if (_text == value) return;
                _text = value;
                Console.WriteLine(name + ": " + value);
            }
        }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class ToggleGroup : Behaviour { }

    public class Toggle : Selectable
    {
        [SerializeField] bool _isOn;
        public ToggleGroup group;
        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        public bool isOn
        {
            get => _isOn;
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                if (value && group != null)
                    foreach (Toggle other in FindObjectsOfType(typeof(Toggle)))
                        if (other != this && other.group == group) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] float _value;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();
        public float normalizedValue => _value;

        public float value
        {
            get => _value;
            set
            {
                // The value is always clamped to 0..1, as a Unity slider is with its default
                // minimum and maximum. This stub has no other range, so normalizedValue equals
                // value.
                value = Mathf.Clamp01(value);
                if (_value == value) return;
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

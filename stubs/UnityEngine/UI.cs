// A stand-in for the Unity engine, which can't run here: the UI components (UnityEngine.UI) and
// UnityEvent (UnityEngine.Events), with the members that the scripts call. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public SpriteState spriteState;
        public Graphic targetGraphic;
    }

    public class Button : Selectable
    {
        /// <summary>
        /// Fires only when code calls Invoke, since nothing here turns pointer input into clicks as
        /// Unity's event system does.
        /// </summary>
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        [SerializeField]
        private float itsValue;

        public float minValue;
        public float maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return itsValue; }
            set
            {
                float theValue = Mathf.Clamp(value, minValue, maxValue);
                if (theValue != itsValue)
                {
                    itsValue = theValue;
                    onValueChanged.Invoke(theValue);
                }
            }
        }

        public void SetValueWithoutNotify(float theValue)
        {
            itsValue = Mathf.Clamp(theValue, minValue, maxValue);
        }
    }

    public class Toggle : Selectable
    {
        [SerializeField]
        private bool itsOn;

        public Graphic graphic;
        public ToggleGroup group;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        /// <summary>
        /// A grouped toggle can always be switched off and its graphic is left as it is, whereas
        /// Unity's group can forbid switching the last one off and Unity shows or hides the
        /// graphic.
        /// </summary>
        public bool isOn
        {
            get { return itsOn; }
            set
            {
                if (value != itsOn)
                {
                    itsOn = value;
                    if (value && group)
                    {
                        group.SwitchOthersOff(this);
                    }
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    // 그룹 안에서 한 번에 하나만 켜짐
    public class ToggleGroup : Behaviour
    {
        internal void SwitchOthersOff(Toggle theToggle)
        {
            foreach (Toggle theOther in EngineLoop.Live<Toggle>())
            {
                if (theOther.group == this && theOther != theToggle)
                {
                    theOther.isOn = false;
                }
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 theArgument);

    public class UnityEvent
    {
        private readonly List<UnityAction> itsListeners = new List<UnityAction>();

        public void AddListener(UnityAction theListener) { itsListeners.Add(theListener); }

        public void Invoke()
        {
            foreach (UnityAction theListener in itsListeners.ToArray())
            {
                theListener();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> itsListeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> theListener) { itsListeners.Add(theListener); }

        public void Invoke(T0 theArgument)
        {
            foreach (UnityAction<T0> theListener in itsListeners.ToArray())
            {
                theListener(theArgument);
            }
        }
    }
}

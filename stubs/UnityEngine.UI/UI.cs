// Stand-in for UnityEngine.UI (Unity's UI package, which needs the engine): the components' values,
// with nothing drawn; a button runs its onClick when EngineHost.Pointer clicks it.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        public float fillAmount = 1f;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public bool interactable = true;

        public UnityEvent onClick = new UnityEvent();

        /// <summary>Only while interactable and on an active object, as the engine clicks it.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && gameObject.activeInHierarchy)
            {
                onClick.Invoke();
            }
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The interaction prompt: a text with the key that does it.
/// </summary>
public class DisplayTextManager : MonoBehaviour
{
    [SerializeField] private Text text;

    private void Awake()
    {
        ComponentManager<DisplayTextManager>.Value = this;
    }

    /// <summary>
    /// The index, priority and key flag place and rank prompts where several show; here one shows.
    /// </summary>
    public void ShowText(string text, KeyCode key, int index = 0, int priority = 0, bool showKey = true)
    {
        this.text.text = text + " [" + key + "]";
    }

    public void HideDisplayTexts()
    {
        text.text = "";
    }
}

/*
 * A cost box that after each Refresh shows a normal or a disabled look depending on whether the
 * current amount meets the required amount. The disabled look swaps in disabledSprite and halves
 * the CanvasGroup alpha, and either component may be left unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingUI_CostBox_Disabled : BuildingUI_CostBox
{
    [SerializeField]
    private Image backgroundImage;

    [SerializeField]
    private Sprite normalSprite;

    [SerializeField]
    private Sprite disabledSprite;

    [SerializeField]
    private CanvasGroup canvasGroup;

    public override void Refresh()
    {
        base.Refresh();
        if (MeetsRequirements())
        {
            SetEnabled();
        }
        else
        {
            SetDisabled();
        }
    }

    public void SetDisabled()
    {
        if (backgroundImage != null)
        {
            backgroundImage.sprite = disabledSprite;
        }
        if (canvasGroup != null)
        {
            canvasGroup.alpha = 0.5f;
        }
    }

    public void SetEnabled()
    {
        if (backgroundImage != null)
        {
            backgroundImage.sprite = normalSprite;
        }
        if (canvasGroup != null)
        {
            canvasGroup.alpha = 1f;
        }
    }
}

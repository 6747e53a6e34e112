/*
 * World-space building UI that shows and hides its own GameObject. While visible with bilboard
 * set, it turns every frame so its forward axis points from the player toward the UI.
 */
using UnityEngine;

public class BuildingUI : MonoBehaviour
{
    public CostCollection cost;

    [SerializeField]
    private bool bilboard = true;

    /// <summary>
    /// Found once with FindObjectOfType and shared by all instances.
    /// </summary>
    private static Transform player;

    private bool isVisible;

    public bool IsVisible
    {
        get
        {
            return isVisible;
        }
        private set
        {
            isVisible = value;
        }
    }

    protected virtual void Start()
    {
        if (player == null)
        {
            player = Object.FindObjectOfType<Player>().transform;
        }
    }

    protected virtual void Update()
    {
        if (!IsVisible)
        {
            return;
        }
        if (bilboard)
        {
            base.transform.rotation = Quaternion.LookRotation(base.transform.position - player.position);
        }
    }

    public virtual void Show()
    {
        // Showing is refused while any menu is open.
        if (CanvasHelper.ActiveMenu != MenuType.None)
        {
            return;
        }
        base.gameObject.SetActive(value: true);
        IsVisible = true;
    }

    public void Hide()
    {
        base.gameObject.SetActive(value: false);
        IsVisible = false;
    }
}

/*
 * Tank whose fill is shown as a row of trash cube renderers that appear one by one as the amount
 * rises.
 */
using UnityEngine;

public class Tank_Recycler_Output : Tank
{
    public int CubesPerTankAmount
    {
        get
        {
            // For example, 12 renderers with a maxCapacity of 4 give 3.
            return Mathf.FloorToInt(trashCubeRenderers.Length / maxCapacity);
        }
    }

    [SerializeField]
    private Renderer[] trashCubeRenderers;
    public Animator recyclerAnimator;

    public void SetCubeRenderersActiveComparedToTankFill()
    {
        // cycle is the 1-based position of the current renderer. With 10 cubes and capacity 20,
        // cube 1 shows at amount 2, cube 5 at 10 and all at 20.
        int cycle = 1;

        foreach (Renderer renderer in trashCubeRenderers)
        {
            // Renderer number cycle stays visible once the fill reaches its share of the row.
            if (CurrentTankAmount * trashCubeRenderers.Length >= cycle * maxCapacity)
            {
                renderer.enabled = true;

                // The trigger is set once per visible cube on every refresh, so any refresh with
                // at least one cube showing fires FlapOpen.
                if (recyclerAnimator != null)
                {
                    recyclerAnimator.SetTrigger("FlapOpen");
                }
            }
            else
            {
                renderer.enabled = false;
            }

            cycle++;
        }
    }

    protected override void LocalTankAmountChange()
    {
        base.LocalTankAmountChange();
        // Runs after the base handling, so the cube display reflects the amount that the base step
        // has just processed.
        SetCubeRenderersActiveComparedToTankFill();
    }
}

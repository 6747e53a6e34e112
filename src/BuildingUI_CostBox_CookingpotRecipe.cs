/// <summary>
/// Replaces the base amount/required label with just the required count, such as "x3", after every
/// Refresh.
/// </summary>
public class BuildingUI_CostBox_CookingpotRecipe : BuildingUI_CostBox
{
    public override void Refresh()
    {
        base.Refresh();
        SetLabel("x" + requiredAmount);
    }
}

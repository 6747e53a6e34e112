/// <summary>
/// One of the three coordinate axes: X, Y or Z.
/// </summary>
public enum Axis
{
    X,
    Y,
    Z
}

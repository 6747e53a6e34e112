/// <summary>
/// The kind of Animator parameter that a property setting writes.
/// </summary>
public enum AnimatorPropertyType
{
    Float,
    Bool,
    Trigger,
    Int
}

/// <summary>
/// A sign with a text.
/// </summary>
public class TextWriterObject : MonoBehaviour_ID_Network
{
    private string text = string.Empty;

    public string GetText()
    {
        return text;
    }

    /// <summary>
    /// The flag tells a text that came from another peer or a save from one typed here.
    /// </summary>
    public void SetText(string text, bool fromNetwork)
    {
        this.text = text;
    }
}

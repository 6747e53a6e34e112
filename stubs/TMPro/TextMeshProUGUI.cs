// Stand-in for TMPro (TextMeshPro, a Unity package that needs the engine): the text a label holds.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}

// A plain stand-in for TextMesh Pro (namespace TMPro): a text on an object, holding only the member that src/ calls.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text { get; set; } = "";
    }
}

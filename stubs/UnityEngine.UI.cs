// Stand-in for Unity's events and UI modules.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class ScrollRect : Component { public float verticalNormalizedPosition; }
}

// Part of the engine stand-in (stubs/UnityEngine): PointerEventData and EventSystem.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        // Overlay canvas: no camera.
        public Camera enterEventCamera { get { return null; } }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
    }
}

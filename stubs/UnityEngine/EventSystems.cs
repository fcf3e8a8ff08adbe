// Stand-in for the Unity engine's UI event system: UIBehaviour and EventSystem.current with the selected object the host sets.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        static EventSystem currentSystem;

        // One always exists: made on first use as a plain object outside the scene.
        public static EventSystem current
        {
            get => currentSystem ? currentSystem : (currentSystem = new EventSystem());
            set => currentSystem = value;
        }

        public GameObject currentSelectedGameObject { get; set; }

        // No pointer raycasts here: the pointer counts as over UI while the host has a pressed UI object selected.
        public bool IsPointerOverGameObject() => currentSelectedGameObject != null;
    }
}

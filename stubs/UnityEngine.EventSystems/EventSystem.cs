// Stand-in for UnityEngine.EventSystems (Unity UI package): the event system that is always there
// (IsPointerOverGameObject answers what the host says), the pointer event data the host passes to
// the pointer handlers, and the handler interfaces the scripts implement.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    /// <summary>A plain instance, not a component: the scenes need no EventSystem object.</summary>
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>True while the host says the pointer is over UI (StandIn.Engine.PointerOverUI).</summary>
        public bool IsPointerOverGameObject() => StandIn.Engine.PointerOverUI;
    }

    public abstract class BaseEventData
    {
        protected BaseEventData(EventSystem eventSystem) { }
    }

    /// <summary>What the host hands to OnPointerEnter/Exit/Click; the scripts read none of its members.</summary>
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

/*
 * Stand-in for Unity's event system: the pointer-down handler that the push area implements.
 */
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

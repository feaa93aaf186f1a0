// Stand-in for uGUI's event system: the pointer handler a component can take. No touch comes in
// here, so nothing calls it.
namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}

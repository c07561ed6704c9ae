// Stand-in for Realistic Car Controller v3's RCC_UIController: one on-screen car button and whether it
// is held (from the pointer's press to its release).
using UnityEngine;
using UnityEngine.EventSystems;

public class RCC_UIController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool pressing;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressing = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressing = false;
    }
}

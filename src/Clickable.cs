/*
 * Sends this GameObject's name to the GameManager's UIManager when pressed, opening the matching
 * building view.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Clickable : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        GameObject.Find("GameManager").GetComponent<UIManager>().ClickedToBuilding(name);
    }
}

/*
 * Enlarges the object to scale 130 while it is pressed and sets it to 110 on release, the same
 * sizes CatMove uses.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;



public class ClickBox : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    void Start()
    {

    }

    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        transform.localScale = Vector3.one*130;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.localScale = Vector3.one * 110;
    }
}

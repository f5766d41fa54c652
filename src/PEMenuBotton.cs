/*
 * While a pointer is held on this button, tells the linked PERotate to ignore input.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class PEMenuBotton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {

public PERotate rotate;

public void OnPointerDown(PointerEventData eventData) {
  rotate.uiIgnore = true;
}

public void OnPointerUp(PointerEventData eventData) {
  rotate.uiIgnore = false;
}

}

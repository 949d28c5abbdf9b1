/*
 * While the pointer is pressed on this UI element, PlayerPrefs key MoveCommand holds its command;
 * on release it holds the text "null".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Controller : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

  public string command;

  public void OnPointerDown(PointerEventData eventData) {
    PlayerPrefs.SetString("MoveCommand", command);
  }

  public void OnPointerUp(PointerEventData eventData) {
    PlayerPrefs.SetString("MoveCommand", "null");
  }
}

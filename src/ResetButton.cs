/*
 * Draws an immediate-mode Reset button in the top-left corner that calls reset on the scene's
 * Chess object.
 */
using UnityEngine;
using UnityEngine.UI;

// Botão para resetar o tabuleiro
public class ResetButton : MonoBehaviour {
  // Posição do botão e tamanho
  private float heightButtons = 20; 
  private float widthButtons = 200;
  private float actualWidthButton;
  private float resetTime = 0.1f;
  private float cooldown = 0;
  private Chess chess;

  void Start() {
    chess = FindObjectOfType<Chess>();
  }

  void OnGUI() {
    // Screen.width / 4 is integer division: at 600 pixels wide the button is 150 wide, and at 1000
    // it stays at 200.
    actualWidthButton = Mathf.Min(widthButtons, Screen.width / 4);
    if (GUI.Button(new Rect(10, 10, actualWidthButton, heightButtons), "Reset") && Time.time >= cooldown) {
      cooldown = Time.time + resetTime;
      chess.reset();
    }
  }
}

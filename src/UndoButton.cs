using UnityEngine;

// Botão para desfazer o último movimento
public class UndoButton : MonoBehaviour {
  private Chess chess;
  // Auxiliar para safe clicking
  private bool insideButton = false;
  private bool insideMenu = false;
  /// <summary>
  /// Zero means no wait is pending at start.
  /// </summary>
  private float cooldown = 0;

  void Start() {
    chess = FindObjectOfType<Chess>();
  }

  void OnMouseEnter() {
    insideButton = true;
  }

  void OnMouseExit() {
    insideButton = false;
  }

  // Só conta o clique que começa e termina no botão
  void OnMouseDown() {
    insideMenu = true;
  }

  void OnMouseUp() {
    if (insideMenu && insideButton && Time.time >= cooldown) {
      cooldown = Time.time + 0.1f;
      chess.undo();
    }
    insideMenu = false;
  }
}

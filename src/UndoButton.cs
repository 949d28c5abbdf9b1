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
}

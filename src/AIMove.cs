using UnityEngine;

// Classe para armazenar a jogada da IA e seu valor
class AIMove {
  /// <summary>
  /// Board coordinates of the moving piece before and after the move.
  /// </summary>
  public Vector2 initialPos;
  public Vector2 finalPos;
  public int movedValue;   // value of the move by its piece
  public int eatenValue;   // value of the eaten piece
  public int risk;
}

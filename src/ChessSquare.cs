using UnityEngine;

public class ChessSquare {
  public piece pieceSquare;           // O tipo da peça: Rei, Cavalo, Peao, etc
  public side sideSquare;             // O lado da peça: Preto ou Branco
  public GameObject obj;              // A peça em si
  public GameObject square;           // A casa do tabuleiro
  public bool moved;                  // Se a peça foi movida


  public ChessSquare() {
    pieceSquare = piece.None;
    sideSquare = side.None;
    // A new square counts as moved until it is set otherwise.
    moved = true;
  }

  /// <summary>
  /// Clears piece and side only; moved, obj and square keep their values.
  /// </summary>
  public void None() {
    pieceSquare = piece.None;
    sideSquare = side.None;
  }

  // Fora do tabuleiro
  public void OutOfBoard() {
    pieceSquare = piece.OutOfBoard;
    sideSquare = side.OutOfBoard;
  }

  /// <summary>
  /// Shallow copy: obj and square still point to the same scene objects.
  /// </summary>
  public ChessSquare Clone() {
    return new ChessSquare() {
      pieceSquare = this.pieceSquare,
      sideSquare = this.sideSquare,
      obj = this.obj,
      square = this.square,
      moved = this.moved
    };
  }
}

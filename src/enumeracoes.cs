/// <summary>
/// Piece kinds and sides; None marks an empty square and OutOfBoard a position past the board edge.
/// </summary>
public enum piece {
  King,
  Queen,
  Pawn,
  Rook,
  Knight,
  Bishop,
  None,
  OutOfBoard
}

public enum side {
  Black,
  White,
  None,
  OutOfBoard,
}

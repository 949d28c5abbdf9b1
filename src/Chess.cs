/*
 * Plays chess with the user as white against a computer that looks one move ahead as black. The
 * board is a 12x12 array, and its two-square border of OutOfBoard squares keeps every knight and
 * king step inside the array. Update turns a mouse click into a square index for click. click
 * checks the white move against legal, saves the board in history, plays the move and lets best
 * choose black's answer. legal, threatened, attacked and targets all read the board field, so
 * threatened swaps in a copy while it tries a move. play, put and place keep each square's 3D
 * object in step with the board, and reset and undo rebuild or restore both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// O jogo: o jogador com as brancas, a IA com as pretas
public class Chess : MonoBehaviour {
  public Pieces pieces;
  public AudioManagerScript audioManager;
  // Casas 12x12: o 8x8 e uma borda de duas casas fora do tabuleiro, para o salto do cavalo
  ChessSquare[] board = new ChessSquare[0];
  /// <summary>
  /// One board is saved before each accepted white move, so a single undo takes back that move and
  /// black's answer together.
  /// </summary>
  List<ChessSquare[]> history = new List<ChessSquare[]>();
  GameObject selected;
  int from;
  bool checkMate;
  // Por peça: Rei, Dama, Peão, Torre, Cavalo, Bispo, nenhuma
  static int[] values = { 0, 9, 1, 5, 3, 3, 0 }, first = { 0, 0, 0, 0, 8, 4 }, last = { 8, 8, 0, 4, 16, 8 };
  // Passos da torre, do bispo e do cavalo
  static int[] steps = { 1, -1, 12, -12, 11, 13, -11, -13, 10, 14, -10, -14, 23, 25, -23, -25 };

  void Start() {
    reset();
  }

  void Update() {
    if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit)) {
      // Rounding maps a square's collider, at x = file and z = rank - 1, back to that square.
      Vector2 p = new Vector2(Mathf.RoundToInt(hit.point.x), Mathf.RoundToInt(hit.point.z));
      if (p.x >= 0 && p.x < 8 && p.y >= 0 && p.y < 8) click(index(p));
    }
  }

  public void reset() {
    select(null);
    // The current board joins history so that the objects of every board are destroyed, captures
    // hidden for undo included.
    history.Add(board);
    foreach (ChessSquare s in history.SelectMany(b => b)) {
      if (s.obj) Destroy(s.obj);
    }
    history.Clear();
    checkMate = false;
    board = new ChessSquare[144];
    piece[] row = { piece.Rook, piece.Knight, piece.Bishop, piece.Queen, piece.King, piece.Bishop, piece.Knight, piece.Rook };
    for (int i = 0; i < 144; i++) {
      Vector2 p = pos(i);
      board[i] = new ChessSquare();
      // Ranks 0 and 7 (y % 7 == 0) get the back row and ranks 1 and 6 get pawns; white takes the
      // two ranks with y below 2.
      if (p.x < 0 || p.x > 7 || p.y < 0 || p.y > 7) board[i].OutOfBoard();
      else if (p.y < 2 || p.y > 5) put(i, p.y % 7 == 0 ? row[(int)p.x] : piece.Pawn, p.y < 2 ? side.White : side.Black);
    }
  }

  public void undo() {
    if (history.Count == 0) return;
    select(null);
    foreach (ChessSquare s in board) {
      if (s.obj) s.obj.SetActive(false);
    }
    // The current objects were all hidden first, so placing the restored board's objects also
    // brings back captures and turns a promoted queen back into its pawn.
    board = history[history.Count - 1];
    history.RemoveAt(history.Count - 1);
    for (int i = 0; i < 144; i++) {
      if (board[i].obj) place(i);
    }
    checkMate = false;
  }

  void click(int i) {
    // A click on a white piece selects it. Any other click is a target for the selected piece, and
    // a refused target keeps the selection.
    if (checkMate) return;
    if (board[i].sideSquare == side.White) {
      select(board[i].obj);
      from = i;
      return;
    }
    if (!selected) return;
    AIMove move = legal(side.White).Find(m => m.initialPos.Equals(pos(from)) && m.finalPos.Equals(pos(i)));
    if (move == null) {
      audioManager.playillegalMoveSound();
      return;
    }
    history.Add(copy());
    select(null);
    play(move);
    List<AIMove> moves = legal(side.Black);
    // Black answers only if it is not mated and has moves; after its answer, white is checked for
    // mate.
    if (!mate(side.Black, moves) && moves.Count > 0) {
      play(best(moves));
      audioManager.playplayerTurnSound();
      mate(side.White, legal(side.White));
    }
  }

  void select(GameObject obj) {
    if (selected) selected.GetComponent<Bouncy>().stopBounce();
    selected = obj;
    if (obj) obj.GetComponent<Bouncy>().bounce();
  }

  bool mate(side s, List<AIMove> moves) {
    if (moves.Count == 0 && attacked(kingOf(s), s)) {
      checkMate = true;
      audioManager.playcheckMateSound();
    }
    return checkMate;
  }

  // A jogada de mais ganho menos risco; no empate, a primeira
  AIMove best(List<AIMove> moves) {
    AIMove best = null;
    foreach (AIMove m in moves) {
      m.movedValue = values[(int)board[index(m.initialPos)].pieceSquare];
      m.eatenValue = values[(int)board[index(m.finalPos)].pieceSquare];
      // Risk is the mover's own value if it can be taken on its new square. A pawn taking a
      // guarded queen scores 9 - 1 = 8, and a queen taking a guarded pawn scores 1 - 9 = -8.
      m.risk = threatened(m, false) ? m.movedValue : 0;
      if (best == null || m.eatenValue - m.risk > best.eatenValue - best.risk) best = m;
    }
    return best;
  }

  List<AIMove> legal(side s) {
    List<AIMove> moves = new List<AIMove>();
    for (int i = 0; i < 144; i++) {
      if (board[i].sideSquare != s) continue;
      foreach (int t in targets(i)) {
        AIMove m = new AIMove { initialPos = pos(i), finalPos = pos(t) };
        if (!threatened(m, true)) moves.Add(m);
      }
    }
    return moves;
  }

  // Se, depois da jogada, o rei de quem joga (ou a peça movida) pode ser tomado
  bool threatened(AIMove m, bool king) {
    // The move is tried on a copy set in the board field, and the saved board is put back before
    // returning.
    ChessSquare[] saved = board;
    board = copy();
    side s = board[index(m.initialPos)].sideSquare;
    shift(m);
    bool taken = attacked(king ? kingOf(s) : index(m.finalPos), s);
    board = saved;
    return taken;
  }

  bool attacked(int p, side s) {
    // Callers always pass a square holding a piece of side s, so enemy pawn diagonals count as
    // attacks there and pawn pushes never reach it.
    return Enumerable.Range(0, 144).Any(i => board[i].sideSquare == other(s) && targets(i).Contains(p));
  }

  List<int> targets(int p) {
    ChessSquare q = board[p];
    List<int> list = new List<int>();
    if (q.pieceSquare == piece.Pawn) {
      int f = q.sideSquare == side.White ? 12 : -12;
      if (board[p + f].pieceSquare == piece.None) {
        list.Add(p + f);
        // The double step depends only on moved, not on the rank.
        if (!q.moved && board[p + 2 * f].pieceSquare == piece.None) list.Add(p + 2 * f);
      }
      foreach (int t in new[] { p + f - 1, p + f + 1 }) {
        if (board[t].sideSquare == other(q.sideSquare)) list.Add(t);
      }
      return list;
    }
    for (int d = first[(int)q.pieceSquare]; d < last[(int)q.pieceSquare]; d++) {
      // A walk stops at the border or at an own piece. It includes the first enemy piece and stops
      // after it; kings and knights take a single step.
      for (int t = p + steps[d]; board[t].pieceSquare != piece.OutOfBoard && board[t].sideSquare != q.sideSquare; t += steps[d]) {
        list.Add(t);
        if (board[t].pieceSquare != piece.None || q.pieceSquare == piece.King || q.pieceSquare == piece.Knight) break;
      }
    }
    return list;
  }

  // O peão que chega à última fila vira dama
  void shift(AIMove m) {
    ChessSquare a = board[index(m.initialPos)], b = board[index(m.finalPos)];
    // y % 7 == 0 is rank 0 or 7, and a pawn can only reach the far one of these.
    b.pieceSquare = a.pieceSquare == piece.Pawn && m.finalPos.y % 7 == 0 ? piece.Queen : a.pieceSquare;
    b.sideSquare = a.sideSquare;
    b.obj = a.obj;
    b.moved = true;
    a.None();
    a.obj = null;
  }

  // Move também as peças 3D; a tomada fica escondida para o undo
  void play(AIMove m) {
    ChessSquare b = board[index(m.finalPos)];
    piece moving = board[index(m.initialPos)].pieceSquare;
    if (b.obj) b.obj.SetActive(false);
    shift(m);
    // Only a promotion changes the kind of piece. The pawn's object is then hidden, kept for undo,
    // and a queen is made.
    if (b.pieceSquare != moving) {
      b.obj.SetActive(false);
      b.obj = make(b.pieceSquare, b.sideSquare);
    }
    place(index(m.finalPos));
  }

  void put(int i, piece kind, side s) {
    board[i].pieceSquare = kind;
    board[i].sideSquare = s;
    board[i].moved = false;
    board[i].obj = make(kind, s);
    place(i);
  }

  GameObject make(piece kind, side s) {
    Transform[] prefabs = {
      pieces.whiteKing3D, pieces.whiteQueen3D, pieces.whitePawn3D, pieces.whiteRook3D, pieces.whiteKnight3D, pieces.whiteBishop3D,
      pieces.blackKing3D, pieces.blackQueen3D, pieces.blackPawn3D, pieces.blackRook3D, pieces.blackKnight3D, pieces.blackBishop3D
    };
    // The kind is 0 to 5 in the order King, Queen, Pawn, Rook, Knight, Bishop, with 6 added for
    // black.
    return Instantiate(prefabs[(int)kind + (s == side.White ? 0 : 6)]).gameObject;
  }

  void place(int i) {
    board[i].obj.SetActive(true);
    board[i].obj.transform.position = new Vector3(pos(i).x, 0.1f, pos(i).y);
  }

  ChessSquare[] copy() {
    return Array.ConvertAll(board, s => s.Clone());
  }

  int kingOf(side s) {
    return Array.FindIndex(board, q => q.pieceSquare == piece.King && q.sideSquare == s);
  }

  static side other(side s) {
    return s == side.White ? side.Black : side.White;
  }

  static Vector2 pos(int i) {
    // Index 42 gives (42 % 12 - 2, 42 / 12 - 2) = (4, 1), square e2, and index maps (4, 1) back to
    // 4 + 2 + 12 * 3 = 42.
    return new Vector2(i % 12 - 2, i / 12 - 2);
  }

  static int index(Vector2 p) {
    return (int)p.x + 2 + 12 * ((int)p.y + 2);
  }
}

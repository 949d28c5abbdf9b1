/*
 * Plays chess through input lines and compares the printed board: rank 8 first, upper case for
 * white, a dot for an empty square. moves clicks the from square and then the to square of each
 * move, so each accepted move also runs black's answer. on reads one square of that board, and
 * sounds counts printed lines of one clip.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChessTests : Play {
  const string opening = "rnbqkbnr\npppppppp\n........\n........\n........\n........\nPPPPPPPP\nRNBQKBNR\n";

  static string moves(string list) {
    foreach (string m in list.Split(' ')) run("click " + m.Substring(0, 2), "click " + m.Substring(2));
    return Program.board();
  }

  static char on(string square) {
    // Rows are 8 squares and a newline, rank 8 first, so e4 is at (8 - 4) * 9 + 4 = 40.
    return Program.board()[(8 - (square[1] - '0')) * 9 + square[0] - 'a'];
  }

  int sounds(string clip) {
    return screen.ToString().Split("sound " + clip + "\n").Length - 1;
  }

  [Fact]
  public void theComputerAnswersTheMove() {
    play("game");
    // After e4, black's first moves are a7a6 and a7a5. The f1 bishop can take on a6, so that move
    // scores 0 - 1; a5 scores 0, and no capture exists to score more.
    Assert.Equal("rnbqkbnr\n.ppppppp\n........\np.......\n....P...\n........\nPPPP.PPP\nRNBQKBNR\n", moves("e2e4"));
    Assert.Equal(1, sounds("playerTurn"));
  }

  [Fact]
  public void resetPutsBackTheOpening() {
    play("game");
    moves("e2e4 d1h5");
    run("click reset");
    Assert.Equal(opening, Program.board());
    // Destroyed pieces leave the scene at the end of the click's frame, so only the 32 new pieces
    // remain.
    Assert.Equal(32, Host.scene.Count(g => g.GetComponent<Bouncy>()));
  }

  [Fact]
  public void undoTakesBackTheMoveAndTheAnswer() {
    // An undo with empty history changes nothing.
    play("game", "click undo");
    Assert.Equal(opening, Program.board());
    string before = moves("e2e4 f1c4");
    moves("c4f7");
    run("click undo");
    Assert.Equal(before, Program.board());
    // Two undos take back f1c4 and e2e4 with their answers; the third finds the history empty.
    run("click undo", "wait 0.1", "click undo", "wait 0.1", "click undo");
    Assert.Equal(opening, Program.board());
    moves("e2e4");
    Assert.Equal('P', on("e4"));
  }

  [Fact]
  public void theSelectedPieceBouncesUntilItMoves() {
    play("game", "click e2", "wait 0.25");
    Transform pawn = Host.scene.First(g => g.name == "P" && g.transform.position.x == 4).transform;
    float top = pawn.position.y;
    Assert.True(top > 0.14f);
    run("wait 0.5");
    Assert.True(pawn.position.y < top);
    moves("e2e4");
    Assert.Equal(0.1f, pawn.position.y);
  }

  [Fact]
  public void eachPieceMovesByItsRules() {
    play("game");
    moves("g1g3 c1e3 a1a3 d1d3 e1e3 e2e5");
    // Each piece's first try is refused because the move is blocked or not in its shape; the pawn
    // tries three squares.
    Assert.Equal(6, sounds("illegalMove"));
    Assert.Equal(opening, Program.board());
    Assert.Equal("rnbqkbnQ\n.......p\n....p...\np.pp.p..\n.p.....R\n.P...N..\nPBPPPPP.\nRNQK.B..\n", moves("b2b3 c1b2 h2h4 h4h5 h5h6 h6g7 g7h8 g1f3 h1h4 d1c1 e1d1"));
    moves("b3b5");
    // The b-pawn has moved, so its double step is refused.
    Assert.Equal(7, sounds("illegalMove"));
  }

  [Fact]
  public void aMoveThatLeavesTheKingAttackedIsRefused() {
    play("game");
    moves("d2d3 c1f4 f4c7 e1d2 d2c3");
    Assert.Equal(1, sounds("illegalMove"));
    Assert.Equal('K', on("d2"));
    // The refused move kept the king selected, so this click moves it back.
    run("click e1");
    Assert.Equal('K', on("e1"));
  }

  [Fact]
  public void checkmateStopsTheGame() {
    play("game");
    string board = moves("e2e4 f1c4 d1h5 h5f7");
    Assert.Equal(1, sounds("checkMate"));
    Assert.Equal(board, moves("b1c3"));
    // Black answered only the three moves before mate.
    Assert.Equal(3, sounds("playerTurn"));
  }

  [Fact]
  public void theComputerTakesTheMostValuablePieceItCanKeep() {
    play("game");
    moves("c2c4 b1a3 a3c2 b2b3 e2e3");
    Assert.Equal('p', on("c2"));
    play("game");
    moves("b2b3 c1b2 h2h4 h4h5 h5h6 h6g7");
    Assert.Equal('P', on("g7"));
  }
}

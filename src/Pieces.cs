/*
 * Sets how visible a board icon and every renderer under it are: hidden (alpha 0, children
 * destroyed), shown (alpha 1), half transparent (0.5) or brightened (all components 2). The 3D
 * piece and rotation bar transforms are only held as fields here.
 */
using UnityEngine;

// Peças do xadrez
public class Pieces : MonoBehaviour {
	// Peças 3D
	public Transform whiteKing3D, whiteQueen3D, whiteBishop3D, whiteKnight3D, whitePawn3D, whiteRook3D;
	public Transform blackKing3D, blackQueen3D, blackBishop3D, blackKnight3D, blackPawn3D, blackRook3D;
  public Transform rotationBarA, rotationBarB;

  // Some ícones do tabuleiro
  public void hide() {
    GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0f);
    
    // Destroy takes effect at the end of the frame, so the loop below still finds these children
    // and makes them transparent meanwhile.
    foreach (Transform child in transform) {
      Destroy(child.gameObject);
    }
    foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>()) {
      r.material.color = new Color(1f, 1f, 1f, 0f);
    }
  }

  // Mostra ícones do tabuleiro
  public void show() {
    GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
    
    foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>()) {
      r.material.color = new Color(1f, 1f, 1f, 1f);
    }
  }

  // Torna os ícones transparentes
  public void translucent() {
    GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
    
    foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>()) {
      r.material.color = new Color(1f, 1f, 1f, 0.5f);
    }
  }

  // Torna os ícones brilhantes
  public void shine() {
    // Color components of 2 go past white, so icons using a tinting shader come out brighter than
    // in show().
    GetComponent<Renderer>().material.color = new Color(2f, 2f, 2f, 2f);
    
    foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>()) {
      r.material.color = new Color(2f, 2f, 2f, 2f);
    }
  }
}

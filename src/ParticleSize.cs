using UnityEngine;

// Ajusta o tamanho da particula para ficar mais bonito
public class ParticleSize : MonoBehaviour {

  void Start () {
    // Runs once, so the tenfold scale is not compounded every frame.
    transform.localScale = new Vector3(transform.localScale.x * 10, transform.localScale.y * 10, transform.localScale.z * 10);
  }
  
  void Update () {
  }
}

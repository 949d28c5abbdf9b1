using UnityEngine;
using Xunit;

public class ScriptTests {
  [Fact]
  public void particleSizeScalesTenfoldOnce() {
    Host.clear();
    ParticleSize p = new GameObject("particle").AddComponent<ParticleSize>();
    Host.frame();
    Host.frame();
    Assert.Equal(10, p.transform.localScale.x);
  }
}

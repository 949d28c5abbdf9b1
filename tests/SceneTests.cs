/*
 * Builds each scene through Program and checks what the game's and the intro's scripts do to the
 * cameras, panels, sounds, icons and animations. Timings follow from the 1/64 s frame: "wait 1"
 * runs 64 frames, and play's "wait 0" adds one frame first.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests : Play {
  [Fact]
  public void controlsOrbitAndZoomTheCameraThenFade() {
    // Holding plusr for 64 frames orbits the camera about 4 degrees.
    play("game", "down plusr", "wait 1", "up plusr");
    Transform camera = find<Transform>("camera");
    Assert.Equal(4.06f, camera.localEulerAngles.y, 0.01f);
    Assert.Equal(2.97f, camera.position.x, 0.01f);
    run("down plusz", "wait 1", "up plusz");
    Assert.Equal(34, find<Camera>("camera").fieldOfView);
    // 1.9 s after release the plusz image is still opaque; 0.2 s later the controller image is at
    // 0.3, and a new press makes it opaque again.
    run("down minusz", "wait 1", "up minusz", "wait 1.9");
    Assert.Equal(81, find<Camera>("camera").fieldOfView);
    Assert.Equal(1, find<RawImage>("plusz").color.a);
    run("wait 0.2");
    Assert.Equal(0.3f, find<RawImage>("controller").color.a);
    run("down minusr");
    Assert.Equal(1, find<RawImage>("controller").color.a);
  }

  [Fact]
  public void menuPanelsLinksAndExit() {
    play("game", "click menu");
    Assert.Equal("sidePanelEnter", find<Animation>("sidePanel").playing);
    run("click menu", "click rate", "click more", "key Escape");
    Assert.Equal("sidePanelExit", find<Animation>("sidePanel").playing);
    // Splitting gives one more part than there are links, so rate and more opened two.
    Assert.Equal(3, screen.ToString().Split("open market://").Length);
    Assert.NotNull(GameObject.Find("exitPanel"));
    run("click cancel");
    Assert.Null(GameObject.Find("exitPanel"));
    run("click exit");
    Assert.True(Host.quit);
  }

  [Fact]
  public void releasingEscapeQuitsTheIntro() {
    // The key line holds Escape for one frame and releases it in the next.
    play("intro", "key Escape");
    Assert.True(Host.quit);
  }

  [Fact]
  public void soundsPlayTheirClipsUntilMuted() {
    play("game");
    AudioManagerScript audio = find<AudioManagerScript>("audio");
    audio.playplayerTurnSound();
    audio.playillegalMoveSound();
    audio.playcheckMateSound();
    run("click mute");
    // The click sound comes last because the mute button's first listener plays it before the mute
    // takes effect.
    Assert.Contains("sound playerTurn\nsound illegalMove\nsound checkMate\nsound click\n", screen.ToString());
    Assert.Equal("mute", find<Image>("mute").overrideSprite.name);
    Assert.False(find<AudioSource>("audio").enabled);
    string before = screen.ToString();
    audio.playcheckMateSound();
    // With the AudioSource disabled, no sound line is printed.
    Assert.Equal(before, screen.ToString());
    run("click mute");
    Assert.Equal("unMute", find<Image>("mute").overrideSprite.name);
    Assert.True(find<AudioSource>("audio").enabled);
  }

  [Fact]
  public void introPlaysTheFightersFastThenTheBanner() {
    // 59 frames is about 0.92 s and 72 about 1.13 s, so the fighters start in between. 156 and 169
    // frames, about 2.44 s and 2.64 s, bracket the banner and the audio coming back.
    play("intro", "wait 0.9");
    Assert.Null(find<Animation>("spartan").playing);
    run("wait 0.2");
    Assert.Equal("spartanAnimation", find<Animation>("spartan").playing);
    Assert.Equal("NinjaAnimation", find<Animation>("ninja").playing);
    Assert.Equal(5, find<Animation>("spartan")["spartanAnimation"].speed);
    Assert.Equal(5, find<Animation>("ninja")["NinjaAnimation"].speed);
    run("wait 1.3");
    Assert.Null(GameObject.Find("vs"));
    Assert.False(find<AudioManagerScript>("audio").enabled);
    run("wait 0.2");
    Assert.NotNull(GameObject.Find("vs"));
    Assert.True(find<AudioManagerScript>("audio").enabled);
  }

  [Fact]
  public void freeCameraFliesAlongItsAxesAndTurnsWithTheRightButton() {
    // The mouse axes set here stay for every later frame. W held for 64 frames puts the camera at
    // x = 10.
    play("game", "mouse 6 0", "key Mouse1", "key W 1", "wait 1");
    Transform fly = find<Transform>("fly");
    Assert.Equal(10, fly.position.x, 0.001f);
    run("mouse 0 10", "key Mouse1");
    Assert.Equal(new Vector3(300, 90, 0), fly.localEulerAngles);
    Assert.True(Cursor.visible);
    // Added directly, the right button stays held through the next frame; a key line would release
    // it.
    Host.keys.Add(KeyCode.Mouse1);
    run("wait 0");
    Assert.False(Cursor.visible);
  }

  [Fact]
  public void piecesIconsChangeColourAndHideRemovesChildren() {
    play("game");
    Pieces icons = find<Pieces>("icons");
    // Three renderers: the icons object's own and those of its two children.
    Renderer[] renderers = icons.gameObject.GetComponentsInChildren<Renderer>();
    icons.translucent();
    Assert.All(renderers, r => Assert.Equal(0.5f, r.material.color.a));
    icons.shine();
    Assert.All(renderers, r => Assert.Equal(2, r.material.color.r));
    icons.show();
    Assert.All(renderers, r => Assert.Equal(1, r.material.color.a));
    icons.hide();
    Assert.All(renderers, r => Assert.Equal(0, r.material.color.a));
    run("wait 0");
    // After one frame the two children are no longer found, leaving the icons object's own
    // renderer.
    Assert.Single(icons.gameObject.GetComponentsInChildren<Renderer>());
  }

  [Fact]
  public void particleGrowsTenfoldOnce() {
    play("game", "wait 0.1");
    Assert.Equal(10, find<Transform>("particle").localScale.x);
  }

  [Fact]
  public void radialAnglerScalesByRangeAndOffsetsByAngle() {
    play("game");
    RadialAngler radial = find<RadialAngler>("radial");
    radial.range = 1.5f;
    radial.angle = 180;
    run("wait 0");
    // A range of 1.5 gives a diameter scale of 3, and an angle of 180 gives a texture offset of
    // 0.25; a full 360 gives 0.
    Assert.Equal(3, radial.diameter.localScale.x);
    Assert.Equal(0.25f, radial.helper.material.mainTextureOffset.y);
    radial.angle = 360;
    run("wait 0");
    Assert.Equal(0, radial.helper.material.mainTextureOffset.y);
  }

  [Fact]
  public void rootMotionIsOffOnlyWhileTheStatePlays() {
    // No frame is run: the state's enter and exit are called directly on a bare Animator.
    Animator animator = new GameObject("fighter").AddComponent<Animator>();
    RootMotionOff state = new RootMotionOff();
    state.OnStateEnter(animator, default, 0);
    Assert.False(animator.applyRootMotion);
    state.OnStateExit(animator, default, 0);
    Assert.True(animator.applyRootMotion);
  }
}

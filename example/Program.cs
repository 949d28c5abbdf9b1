// The engine's part: builds the scene, runs its frames, turns lines into input, prints the screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
  /// <summary>
  /// The scene's audio manager, kept so that button can give every button the click sound as its
  /// first listener.
  /// </summary>
  static AudioManagerScript audio;

  public static void Main(string[] args) {
    // With no argument the scene name is null, which builds the chess scene. Reading stops at the
    // end of input or once something sets Host.quit.
    build(args.FirstOrDefault());
    string line;
    while (!Host.quit && (line = Console.ReadLine()) != null) run(line);
  }

  public static void build(string scene) {
    // Host.clear empties the scene, the held keys, the axes and the pending coroutines, and resets
    // the time, so each build starts from nothing.
    Host.clear();
    audio = add<AudioManagerScript>("audio");
    audio.gameObject.AddComponent<AudioSource>();
    if (scene == "intro") {
      AnimationHandler intro = add<AnimationHandler>("intro");
      intro.gameObject.AddComponent<KillApp>();
      intro.vs = new GameObject("vs");
      intro.spartan = fighter("spartan", "spartanAnimation");
      intro.ninja = fighter("ninja", "NinjaAnimation");
      intro.audioManager = audio.gameObject;
      // The intro starts with its audio manager disabled; the intro test expects it to be enabled
      // again later.
      audio.enabled = false;
      return;
    }
    audio.buttonClickSound = new AudioClip { name = "click" };
    audio.playerTurnSound = new AudioClip { name = "playerTurn" };
    audio.illegalMoveSound = new AudioClip { name = "illegalMove" };
    audio.checkMateSound = new AudioClip { name = "checkMate" };
    audio.muteSprite = new Sprite { name = "mute" };
    audio.unMuteSprite = new Sprite { name = "unMute" };

    Pieces icons = add<Pieces>("icons");
    icons.gameObject.AddComponent<Renderer>();
    add<Renderer>("icon1").transform.parent = icons.transform;
    add<Renderer>("icon2").transform.parent = icons.transform;
    for (int i = 0; i < 12; i++) {
      // Prefabs, kept out of the scene and named by their letter on the board
      Bouncy prefab = add<Bouncy>("KQBNPRkqbnpr"[i].ToString());
      prefab.gameObject.AddComponent<Renderer>();
      // Out of Host.scene, a prefab gets no Start or Update, cannot be found by name and is left
      // out of board(). Chess copies it with Instantiate, and the copy joins the scene.
      Host.scene.Remove(prefab.gameObject);
      // Fields are filled by their position in what GetFields returns, so the letters above must
      // follow that order of the fields of Pieces.
      typeof(Pieces).GetFields()[i].SetValue(icons, prefab.transform);
    }

    Chess chess = add<Chess>("board");
    chess.pieces = icons;
    chess.audioManager = audio;
    chess.transform.position = new Vector3(3.5f, 0, 3.5f);
    // One collider per square, named after it and placed at x = file, z = rank - 1: i = 12 gives
    // "e2" at (4, 0, 1). Input lines point at these names, and Chess rounds the hit position back
    // to the square.
    for (int i = 0; i < 64; i++) add<Collider>("abcdefgh"[i % 8] + "" + (i / 8 + 1)).transform.position = new Vector3(i % 8, 0, i / 8);
    add<ResetButton>("reset");
    add<UndoButton>("undo");

    // Added before fly, so it is the first camera in the scene, which is the one Camera.main
    // returns here.
    Camera camera = add<Camera>("camera");
    camera.transform.position = new Vector3(3.5f, 8, -4);
    CameraMovement movement = camera.gameObject.AddComponent<CameraMovement>();
    movement.target = chess.transform;
    movement.controllerBG = add<RawImage>("controller").gameObject;
    movement.plusrBG = control("plusr");
    movement.minusrBG = control("minusr");
    movement.pluszBG = control("plusz");
    movement.minuszBG = control("minusz");
    movement.sidePanel = add<Animation>("sidePanel").gameObject;
    movement.exitPanel = new GameObject("exitPanel");
    movement.exitPanel.SetActive(false);
    button("menu", movement.sidePanelToggle);
    button("rate", movement.rateThisGame);
    button("more", movement.moreGamesApps);
    button("exit", movement.exitFromGame);
    button("cancel", movement.cancelExit);
    // mute is built like the other buttons, so a click on it plays the click sound before
    // soundOnOfff runs.
    audio.soundBg = button("mute", audio.soundOnOfff);

    Camera fly = add<Camera>("fly");
    fly.gameObject.AddComponent<Rigidbody>();
    fly.gameObject.AddComponent<CameraAero>();
    add<ParticleSize>("particle");
    RadialAngler radial = add<RadialAngler>("radial");
    radial.diameter = new GameObject("diameter").transform;
    radial.helper = radial.gameObject.AddComponent<SkinnedMeshRenderer>();
  }

  public static void run(string line) {
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try {
      switch (word[0]) {
        case "wait": frames(float.Parse(word[1])); break;
        case "key":
          KeyCode key = Enum.Parse<KeyCode>(word[1]);
          // The key is held for the given seconds, at least one frame, then lifted for one more
          // frame so that GetKeyUp sees the release: "key W 1" is 64 frames held and one frame
          // released.
          float seconds = word.Length > 2 ? float.Parse(word[2]) : 0;
          Host.keys.Add(key);
          frames(seconds);
          Host.keys.Remove(key);
          frames(0);
          break;
        case "mouse":
          float dx = float.Parse(word[1]), dy = float.Parse(word[2]);
          // Axes are not reset after the frame, so they stay in force for every later frame until
          // the next mouse line.
          Host.axes["Mouse X"] = dx;
          Host.axes["Mouse Y"] = dy;
          frames(0);
          break;
        case "down": press(word[1], true); break;
        case "up": press(word[1], false); break;
        case "click": press(word[1], true); press(word[1], false); break;
        // An unknown command, a bad number or key name, a missing word or an empty line (no words,
        // so word[0] fails) all print "unknown" from the catch below, and the state is not
        // printed.
        default: throw new FormatException();
      }
    }
    catch (Exception e) when (e is FormatException or ArgumentException or IndexOutOfRangeException) {
      Console.WriteLine("unknown: " + line);
      return;
    }
    foreach (Camera c in all<Camera>())
      Console.WriteLine($"{c.gameObject.name} at {c.transform.position} turned {c.transform.localEulerAngles} fov {c.fieldOfView:0.#}");
    // Take(1) keeps the first active RawImage, which in the chess scene is the controller's.
    foreach (RawImage control in all<RawImage>().Take(1)) Console.WriteLine($"controls alpha {control.color.a:0.#}");
    // GameObject.Find only returns active objects, so a name is listed only while its object is
    // shown.
    Console.WriteLine("active: " + string.Join(" ", new[] { "exitPanel", "vs" }.Where(n => GameObject.Find(n))));
    foreach (Animation a in all<Animation>().Where(a => a.playing != null))
      Console.WriteLine($"{a.gameObject.name} plays {a.playing} at speed {a[a.playing].speed}");
    if (GameObject.Find("board")) Console.Write(board());
  }

  // Rank 8 first, from where the pieces' objects stand
  public static string board() {
    // Cell i is file i % 8 and rank 8 - i / 8: i = 9 looks for a piece at x = 1, z = 6, square b7.
    // Only active pieces count, so captures hidden for undo print as a dot.
    Bouncy[] pieces = all<Bouncy>();
    return string.Concat(Enumerable.Range(0, 64).Select(i => (pieces.FirstOrDefault(b => b.transform.position.x == i % 8 && b.transform.position.z == 7 - i / 8)?.gameObject.name ?? ".") + (i % 8 == 7 ? "\n" : "")));
  }

  static void frames(float seconds) {
    // Runs ceil(seconds / deltaTime) frames, at least one. With a 1/64 s step, 0.25 s is 16
    // frames, 0.1 s is 7 and 0 is 1.
    for (int i = 0; i < Math.Max(1, Math.Ceiling(seconds / Time.deltaTime)); i++) Host.frame();
  }

  static void press(string name, bool down) {
    // An unknown or inactive name counts as an unknown command. The press frame gives the
    // mouse-down events and Chess's raycast; the release frame gives the mouse-up events and
    // Button.onClick. hover stays set afterwards.
    Host.hover = GameObject.Find(name) ?? throw new FormatException();
    if (down) Host.keys.Add(KeyCode.Mouse0);
    else Host.keys.Remove(KeyCode.Mouse0);
    Host.frame();
  }

  /// <summary>
  /// Components of active objects in scene order, disabled behaviours included.
  /// </summary>
  static T[] all<T>() => Host.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();

  static T add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

  static GameObject control(string command) {
    Controller control = add<Controller>(command);
    control.command = command;
    return control.gameObject.AddComponent<RawImage>().gameObject;
  }

  static GameObject fighter(string name, string clip) {
    Animation animation = add<Animation>(name);
    animation.gameObject.AddComponent<AnimationSpeedController>().name = new[] { clip };
    return animation.gameObject;
  }

  static Button button(string name, Action click) {
    Button b = add<Button>(name);
    b.image = b.gameObject.AddComponent<Image>();
    // Added first, the click sound plays before the button's own action.
    b.onClick.AddListener(audio.playbuttonClickSound);
    b.onClick.AddListener(click);
    return b;
  }
}

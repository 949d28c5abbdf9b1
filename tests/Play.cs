using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs a scene of the example with its input lines, and keeps what it prints
public abstract class Play {
  protected StringWriter screen = new StringWriter();

  protected Play() { Console.SetOut(screen); }

  protected static T find<T>(string name) => GameObject.Find(name).GetComponent<T>();

  protected static void play(string scene, params string[] lines) {
    Program.build(scene);
    run("wait 0");
    run(lines);
  }

  protected static void run(params string[] lines) {
    foreach (string line in lines) Program.run(line);
  }
}

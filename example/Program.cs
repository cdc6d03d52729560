/*
 * Drives the example scene for forty 0.1-second frames from the dialogue JSON named on the command
 * line, or the default file. It feeds in button presses, the emulator's running state and the
 * game's dialogue calls, and logs the mixer and material floats and the screen size.
 */
using System.IO;
using System.Linq;
using UnityEngine;

var scene = new Scene(File.ReadAllText(args.Length > 0 ? args[0] : "example/dialogue.json"));
scene.ready.onReady.AddListener(() => Debug.Log("onReady"));
Debug.Log("pixels per unit " + scene.prefs.pixelsPerUnit);
for (int f = 0; f < 40; f++) {
  MonoBehaviour.Frame(0.1f);
  // Presses on frames 3, 13, 23 and 33.
  if (f % 10 == 3) scene.audio.action.action.Press();
  scene.emulator.IsRunning = f >= 5;
  // A line typed under "0", two of the shopkeeper's (the count drops as one begins), "0".
  scene.emulator.Call("SetNpcId", f < 6 || f > 24 ? "0" : "shopkeeper");
  // Counts run 0, 4, …, 20 on frames 0 to 5, then 1 to 9 on frames 6 to 14, then 1 upward again
  // from frame 15.
  scene.emulator.Call("SetCharCount", (f < 6 ? 4 * f : f < 15 ? f - 5 : f - 14).ToString());
  // Logs on frames 9, 19, 29 and 39.
  if (f % 10 == 9) {
    var floats = string.Join(" ", scene.audio.mixer.floats.Concat(scene.visual.mat.floats));
    var screen = scene.rawImage.texture;
    Debug.Log($"{floats} screen {screen.width}x{screen.height}");
  }
}

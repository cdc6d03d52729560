/*
 * xUnit tests that build a fresh Scene per test on a two-line script and step the frame loop in
 * 0.1-second frames. They check pitch, visual drift, the screen path, readiness and dialogue.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class Tests {
  Scene s;

  public Tests() {
    // The list is static, so without this the scenes of earlier tests would keep getting Update.
    MonoBehaviour.all.Clear();
    s = new("""{"a":{"english":["Hi","Bye"],"chinese":["你","再"]}}""");
  }

  static void Frames(int n) {
    for (; n > 0; n--) MonoBehaviour.Frame(0.1f);
  }

  [Fact]
  public void PitchTurnsBackAtTheEdgeAndFollows() {
    // One frame first, to send Start, because the stub's Press does nothing until the action is
    // enabled.
    Frames(1);
    for (int i = 0; i < 20; i++) {
      s.audio.targetPitch = 1.95f;
      s.audio.action.action.Press();
      Assert.InRange(s.audio.targetPitch, 1.65f, 1.85f);
    }
    // 30 frames give three seconds to settle.
    Frames(30);
    Assert.Equal(s.audio.targetPitch, s.audio.mixer.floats["Pitch"], 0.01f);
  }

  [Fact]
  public void VisualDriftsWithinItsRanges() {
    // Starts near the top of 0..1, so the range check covers drift past 1.
    s.visual.hueBase = 0.95f;
    var m = s.visual.mat.floats;
    Frames(1);
    var first = new Dictionary<string, float>(m);
    for (int i = 0; i < 20; i++) {
      Frames(1);
      Assert.InRange(m["_HueShift"], 0f, 1f);
      Assert.InRange(m["_Saturation"], 0.95f, 1.05f);
      Assert.InRange(m["_Contrast"], 0.95f, 1.05f);
    }
    // Every float must differ from its first-frame value.
    Assert.All(first, p => Assert.NotEqual(p.Value, m[p.Key]));
  }

  [Fact]
  public void ScreenShowsThroughTheBlitMaterialOrDirectly() {
    Frames(1);
    var shown = s.rawImage.texture;
    Assert.NotSame(s.emulator.Texture, shown);
    Assert.Equal((160, 144), (shown.width, shown.height));
    // Without a material, the image must show the emulator's own texture.
    s.transport.blitMaterial = null;
    Frames(1);
    Assert.Same(s.emulator.Texture, s.rawImage.texture);
  }

  [Fact]
  public void ReadyOnceAfterTheEmulatorRunsAndTheDelay() {
    int calls = 0;
    s.ready.onReady.AddListener(() => calls++);
    Frames(5);
    s.emulator.IsRunning = true;
    // 0.2 seconds of running is not yet enough.
    Frames(2);
    Assert.Equal(0, calls);
    // After a further 0.8 seconds, exactly one call.
    Frames(8);
    Assert.Equal(1, calls);
  }

  [Fact]
  public void DialogueFollowsTheGamesCalls() {
    var d = s.dialogue;
    string Shown(string npc, int count, int frames) {
      s.emulator.Call("SetNpcId", npc);
      s.emulator.Call("SetCharCount", count.ToString());
      Frames(frames);
      return d.textPanel.activeSelf ? d.text.text : "";
    }
    Frames(1);
    // A high count first, so that the drop to 1 starts a new line.
    Shown("a", 9, 1);
    // 0.4 seconds is still inside the 0.5-second preDelay, so nothing shows yet; by 0.7 seconds
    // the line shows.
    Assert.Empty(Shown("a", 1, 4));
    Assert.Equal("你", Shown("a", 1, 3));
    Assert.Equal("你", Shown("a", 0, 1));
    Assert.Equal("再", Shown("a", 2, 3));
    // Npc "0" hides the panel within four frames.
    Assert.Empty(Shown("0", 2, 4));
    d.language = Apr09Dialogue.Language.English;
    Assert.Equal("Hi", Shown("a", 1, 7));
    Assert.Empty(Shown("b", 0, 4));
    d.script.text = """{"b":{"english":["Hey"]}}""";
    // ReloadScript is non-public, so it is invoked by reflection after the script text changes.
    d.GetType().GetMethod("ReloadScript", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(d, null);
    Shown("0", 9, 1);
    Assert.Equal("Hey", Shown("b", 1, 7));
  }
}

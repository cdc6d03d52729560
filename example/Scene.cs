/*
 * Builds the example scene in code. The field initializers give each script its own GameObject
 * before the constructor body runs, so the constructor can wire them together. The dialogue,
 * transport and readiness scripts all point at the one emulator and its 160 by 144 screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityHawk;

// The scene as the editor builds it: one GameObject per script, its fields joined.
public class Scene {
  /// <summary>
  /// Declaration order here is the order in which the frame loop sends Start and Update, because
  /// each Add appends to the behaviour list. The transport, added in the constructor, comes last.
  /// </summary>
  public Emulator emulator = Add<Emulator>();
  public Apr09Audio audio = Add<Apr09Audio>();
  public Apr09Visual visual = Add<Apr09Visual>();
  public RawImage rawImage = Add<RawImage>();
  public SyrofenTextureTransport transport;
  public Apr09Dialogue dialogue = Add<Apr09Dialogue>();
  public WaitUntilEmulatorsReady ready = Add<WaitUntilEmulatorsReady>();
  public Shapes2DPrefs prefs = new();

  public Scene(string dialogueJson) {
    emulator.Texture = new(160, 144);
    audio.mixer = new();
    audio.action = new();
    audio.pitch = audio.targetPitch = 1;
    visual.mat = new();
    // Goes onto the RawImage's own GameObject rather than a new one, so both sit on one object.
    transport = rawImage.gameObject.AddComponent<SyrofenTextureTransport>();
    transport.emulator = emulator;
    transport.blitMaterial = new();
    dialogue.emulator = emulator;
    dialogue.script = new() { text = dialogueJson };
    dialogue.textPanel = new();
    // The text component sits on textPanel, so activating or hiding that GameObject shows or hides
    // the text.
    dialogue.text = dialogue.textPanel.AddComponent<TMPro.TMP_Text>();
    dialogue.preDelay = 0.5f;
    dialogue.postDelay = 0.2f;
    ready.emulators = new() { emulator };
    ready.onReady = new();
  }

  /// <summary>
  /// Each call makes a fresh GameObject holding just this one component.
  /// </summary>
  static T Add<T>() where T : MonoBehaviour, new() => new GameObject().AddComponent<T>();
}

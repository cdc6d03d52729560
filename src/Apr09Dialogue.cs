/*
 * The emulator calls two registered methods to report the current NPC id and the character count.
 * A drop in character count advances the line index. Update looks up that line in the JSON script
 * under the NPC id and the chosen language array. When the index changes, it schedules showing the
 * line after preDelay for the first line or postDelay for later ones.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using NaughtyAttributes;
using UnityEngine;
using UnityHawk;
using TMPro;

[ExecuteInEditMode]
public class Apr09Dialogue : MonoBehaviour {
  public Emulator emulator;
  public Language language;
  [SerializeField, ReadOnly] private string npcId;
  [SerializeField, ReadOnly] private int charCount;
  [SerializeField, ReadOnly] private int lineIndex;
  [SerializeField, ReadOnly] private int prevLineIndex;
  
  public enum Language {Chinese, English};

  public TextAsset script;
  private JObject _script;

  public GameObject textPanel;
  public TMP_Text text;
  
  public float preDelay;
  public float postDelay;

  private void OnEnable() {
    lineIndex = -1;
    emulator.RegisterMethod("SetNpcId", npcId => {
      this.npcId = npcId;
      return "xyz";
    });
    emulator.RegisterMethod("SetCharCount", charCountStr => {
      int charCount = int.Parse(charCountStr);
      // A lower count than before means the text restarted, so it is treated as the next line.
      if (charCount < this.charCount) {
        lineIndex++;
      }
      this.charCount = charCount;
      return "xyz";
    });

    ReloadScript();
    // The panel starts hidden until a line is scheduled.
    SetDialogue(null);
  }

  [Button]
  private void ReloadScript() {
    _script = JObject.Parse(script.text);
  }

  void Update() {
    if (!Application.isPlaying) return;
    
    string dialogue;
    // The id "0" means no NPC; the index resets so the next line counts as a first line.
    if (npcId == "0") {
      dialogue = null;
      lineIndex = -1;
    } else if (_script.ContainsKey(npcId)) {
      // An index of -1 or past the array's end yields null, which hides the panel.
      dialogue = (language == Language.Chinese ? _script[npcId]["chinese"] : _script[npcId]["english"]).ElementAtOrDefault(lineIndex)?.ToString();
    } else {
      Debug.LogError("No dialogue for npc " + npcId);
      dialogue = null;
    }

    if (prevLineIndex != lineIndex) {
      // The text is captured now and applied only after the delay.
      Utility.SetTimeout(this, () => {
        SetDialogue(dialogue);
      }, prevLineIndex == -1 ? preDelay : postDelay);
      prevLineIndex = lineIndex;
    }
  }

  private void SetDialogue(string dialogue) {
    Debug.Log("SetDialogue " + dialogue);
    text.text = dialogue;
    textPanel.SetActive(dialogue != null);
  }
}

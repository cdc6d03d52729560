/*
 * Each press of the bound input action moves a target pitch up or down by a random 0.1 to 0.3.
 * Every frame, the actual pitch eases toward that target with SmoothDamp and is written to the
 * mixer's "Pitch" parameter.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.InputSystem;

public class Apr09Audio : MonoBehaviour {
  public AudioMixer mixer;
  public InputActionReference action;
  [ReadOnly] public float pitch;
  [ReadOnly] public float targetPitch;
  public float smoothTime = 0.5f;

  private float _vel;
  
  void Start() {
    action.action.Enable();
    action.action.performed += OnPress;
  }

  void OnDestroy() {
    action.action.performed -= OnPress;
  }

  void OnPress(InputAction.CallbackContext ctx) {
    float delta = Random.Range(0.1f, 0.3f);
    // The integer Range excludes its maximum, so this gives 0 or 1, mapped to -1 or +1.
    int sign = Random.Range(0, 2) * 2 - 1;
    float newPitch = targetPitch + sign * delta;
    // A step that would leave the open range 0.5 to 2 is reversed: at target 1.9, +0.2 gives 2.1,
    // so 1.7 is used instead.
    if (!(newPitch is > 0.5f and < 2f)) {
      sign = -sign;
    }
    targetPitch += sign * delta;
  }

  void Update() {
    pitch = Mathf.SmoothDamp(pitch, targetPitch, ref _vel, smoothTime);
    mixer.SetFloat("Pitch", pitch);
  }
}

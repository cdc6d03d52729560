/*
 * Polls each frame until every listed emulator reports running. Then it disables itself and
 * invokes onReady after extraDelay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityHawk;

/**
 * MonoBehaviour that invokes an event once all emulators are running.
 */
public class WaitUntilEmulatorsReady : MonoBehaviour {
  public UnityEvent onReady;
  public float extraDelay = 0.2f;
  public List<Emulator> emulators;

  private void Start() { }

  private void Update() {
    // An empty list counts as ready at once.
    bool emulatorsReady = emulators.All(e => e.IsRunning);
    if (emulatorsReady) {
      StartCoroutine(InvokeAfterTime());
      // Disabling stops Update, so only one coroutine starts.
      enabled = false;
    }
  }

  private IEnumerator InvokeAfterTime() {
    yield return new WaitForSeconds(extraDelay);
    this.onReady.Invoke();
  }
}

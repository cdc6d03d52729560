/*
 * Runs an action once, after a delay in seconds, as a coroutine on the owner.
 */
using System;
using System.Collections;
using UnityEngine;

public static class Utility {
  public static void SetTimeout(MonoBehaviour owner, Action action, float delay) {
    owner.StartCoroutine(Run());

    IEnumerator Run() {
      yield return new WaitForSeconds(delay);
      action();
    }
  }
}

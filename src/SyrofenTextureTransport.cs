/*
 * Each frame shows the emulator's texture on a RawImage. When blitMaterial is set, the texture
 * first goes through pass 0 of that material into an auxiliary render texture.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;
using UnityHawk;

[ExecuteInEditMode]
public class SyrofenTextureTransport : MonoBehaviour {
  public Emulator emulator;
  public Material blitMaterial;
  public RawImage rawImage;
  
  [SerializeField, ReadOnly] private RenderTexture _auxTexture;

  private void OnEnable() {
    if (rawImage == null) {
      // Falls back to a RawImage on the same object when none is assigned.
      rawImage = GetComponent<RawImage>();
    }
  }

  private void OnDisable() {
    if (_auxTexture) _auxTexture.Release();
  }

  private void Update() {
    if (blitMaterial) {
      // Created only on first blit, copying the emulator texture's settings at that moment; it
      // is never recreated.
      if (_auxTexture == null) {
        _auxTexture = new RenderTexture(emulator.Texture);
      }
      // The shader result, not the raw emulator frame, is what the image displays.
      Graphics.Blit(emulator.Texture, _auxTexture, blitMaterial, 0);
      rawImage.texture = _auxTexture;
    } else {
      rawImage.texture = emulator.Texture;
    }
  }
}

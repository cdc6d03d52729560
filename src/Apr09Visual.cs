/*
 * Each frame, Perlin noise sampled along time drifts a material's hue shift, saturation and
 * contrast smoothly.
 */
using UnityEngine;

public class Apr09Visual : MonoBehaviour {
	public Material mat;
	public float hueBase = 0.5f;
	public float hueSpeed = 10f;
	public float hueScale = 1f;
	
	public float satScale = 0.1f;
	public float conScale = 0.1f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Noise minus 0.5 centres near zero; Repeat wraps into 0..1, e.g. hueBase 0.8 plus 0.4
		// gives 1.2, wrapped to 0.2.
		float hue = Mathf.Repeat(hueBase + hueScale * (Mathf.PerlinNoise(0, hueSpeed * Time.time)-0.5f), 1);
		// Rows 1000 and 2000 sample unrelated noise, so saturation and contrast vary
		// independently, staying near 0.95–1.05 at scale 0.1.
		float sat = 1 + satScale * (Mathf.PerlinNoise(1000, hueSpeed * Time.time)-0.5f);
		float con = 1 + conScale * (Mathf.PerlinNoise(2000, hueSpeed * Time.time)-0.5f);
		mat.SetFloat("_HueShift", hue);
		mat.SetFloat("_Saturation", sat);
		mat.SetFloat("_Contrast", con);
	}
}

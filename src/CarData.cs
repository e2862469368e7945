/*
 * Asset of per-car settings: an index, paint colors and body material, five-step upgrade tables
 * for RPM, speed, power and brake, and camera offsets.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "CarController/CarData")]
public class CarData : ScriptableObject
{
	public int carPlayerPrefIndex;

	[Space(5)]
	[Header ("Car Colors")]
	public bool canChangeColor;
	public Color[] colors;
	public Material bodyMat;

	[Header ("Upgrade Control")]
	[Range (1200, 3000)]
	public int[] maxRPM = new int[5];
	[Range (100, 260)]
	public int[] speed = new int[5];
	[Range (400, 1000)]
	public int[] power = new int[5];
	[Range (5000, 6500)]
	public int[] brakePower = new int[5];

	[Space(5)]
	[Header ("Car Camera Angles")]
	public float [] carCameraWidth = new float[3];
	public float [] carCameraHeight = new float[3];


}

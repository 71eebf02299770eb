using UnityEngine;

public class GameMain : MonoBehaviour {
	// CarControll.Start divides the accelerometer interval by this to get its low-pass factor.
	public float LowPassKernelWidthInSeconds = 0.5f;
	// Tilt steering on or off.
	public bool bEnableAccelerator;
	// 1, or -1 for the other landscape side: it multiplies the tilt.
	public float dDeviceOrientetion = 1;
	// Written by CarControll.
	public float AcceleratorValue;
	public bool bGasPressed;
}

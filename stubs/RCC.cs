// Stand-in for the Realistic Car Controller package (RCC_*), which no registry serves: fields only, no car physics.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool canControl = true;
	public int totalGears = 6;
	public float gearShiftingDelay, engineTorque = 2000f, maxspeed = 220f, maxEngineRPM = 7000f;
	public float speed, steerAngle = 40f;
	public bool useNOS;
	public float NoS = 5f, _gasInput, boostInput = 1.5f;
}

public class RCC_Camera : MonoBehaviour
{
	/// <summary>The car the camera follows.</summary>
	public Transform playerCar;
}

/// <summary>Drives a car by itself; here it only marks that the AI has the car.</summary>
public class RCC_AICarController : MonoBehaviour
{
}

public class RCC_UIController : MonoBehaviour
{
	/// <summary>Whether the pedal is held.</summary>
	public bool pressing;
}

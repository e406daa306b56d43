using UnityEngine;

/// <summary>
/// Shakes the camera for as long as shake is above zero, then returns it to its rest position.
/// </summary>
public class cameraShake : MonoBehaviour 
{
	// Transform of the camera to shake. Grabs the gameObject's transform
	// if null.
	public Transform camTransform;
	
	// How long the object should shake for.
	public float shake = 0f;
	
	// Amplitude of the shake. A larger value shakes the camera harder.
	public float shakeAmount = 0.7f;
	/// <summary>
	/// Sets how fast shake counts down. At 1, shake = 0.5 drains in half a second.
	/// </summary>
	public float decreaseFactor = 1.0f;
	
	Vector3 originalPos;
	
	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	void OnEnable()
	{
		// The rest position is captured on enable. Moving the camera while a shake runs is
		// overwritten.
		originalPos = camTransform.localPosition;
	}

	void Update()
	{
		if (shake > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			
			shake -= Time.deltaTime * decreaseFactor;
		} else
		{
			// Clamps shake to 0 and holds the camera at its rest position on every frame.
			shake = 0.0f;
			camTransform.localPosition = originalPos;
		}
	}
}

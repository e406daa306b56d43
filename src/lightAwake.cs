using UnityEngine;

/// <summary>
/// Запуск или отключение(если выключено) прорисовки света
/// 
/// </summary>
public class lightAwake : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		if (DataController.data.shadow)
		{
			light.shadows = LightShadows.Soft;
		}
		else
		{
			light.shadows = LightShadows.None;
		}
	}
}

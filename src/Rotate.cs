/*
 * Spins the object steadily about the negative Y axis.
 */
using UnityEngine;
using PAC.Save;
using PAC.GameData.Serializables;

public class Rotate : MonoBehaviour
{
	public float rotationsPerMinute = 10.0f;
	
	void Update()
	{
		// The angle per frame is the rate times the frame time, so 10 at 0.02 s gives 0.2 degrees.
		transform.Rotate(-Vector3.up * Time.deltaTime * rotationsPerMinute);
	}
}

using UnityEngine;
using PAC.Save;
using PAC.GameData.Serializables;

// Instead particle systems have a "prewarm" option. I assume legacy particle systems do not.
public class PrewarmLegacy : MonoBehaviour
{
	ParticleEmitter emitter = new ParticleEmitter();
	float time = 3f;
	
	void Awake()
	{
		// Three one-second steps advance the emitter as if it had already run for three seconds
		// before the first frame.
		for (var f= 0; f < time; f++)
		{
			particleEmitter.Simulate(1f);
		}
	}
	
	void Update()
	{
	}
}

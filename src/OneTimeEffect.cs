/*
 * Plays the child particle effects once when an item moves from FromState exactly to ToState. The
 * emitters and particle systems are collected once in DoAwake.
 */
using PAC.GameData.Serializables;
using PAC.Utility;
using System.Collections.Generic;
using UnityEngine;

public class OneTimeEffect : ItemStateChangedListener
{
	public string FromState = string.Empty;

	public string ToState = string.Empty;

	private List<ParticleSystem> m_particleSystems = new List<ParticleSystem>();

	private List<ParticleEmitter> m_particleEmitters = new List<ParticleEmitter>();

	protected override void DoAwake()
	{
		ParticleSystem[] componentsInChildren = GetComponentsInChildren<ParticleSystem>();
		m_particleSystems.AddRange(componentsInChildren);
		ParticleEmitter[] componentsInChildren2 = GetComponentsInChildren<ParticleEmitter>();
		m_particleEmitters.AddRange(componentsInChildren2);
	}

	public override void OnStateChanged(ItemState oldState, ItemState newState)
	{
		// A null old state never fires the effect, even when the new state matches ToState.
		if (oldState == null)
			return;
		// Both IDs must match exactly; with the empty defaults, no real transition would match.
		if (FromState == ((ObjectState)oldState).ID && ToState == ((ObjectState)newState).ID)
		{
			m_particleEmitters.ForEach(delegate(ParticleEmitter e)
			{
				e.Emit();
			});
			m_particleSystems.ForEach(delegate(ParticleSystem p)
			{
				p.Play();
			});
		}
	}
}

public static class PlaygroundC
{
	/// <summary>
	/// The number of particle systems made.
	/// </summary>
	public static int particlesQuantity;

	/// <summary>
	/// The index of the largest value, the first one on a tie.
	/// </summary>
	public static int Largest(int[] values)
	{
		int largest = 0;
		for (int i = 1; i < values.Length; i++)
		{
			if (values[i] > values[largest]) largest = i;
		}
		return largest;
	}

	/// <summary>
	/// Lays the cached particles on the active state, particle i on vertex i modulo the state's
	/// vertex count, and hands them to the particle system.
	/// </summary>
	public static void Update(PlaygroundParticlesC particles)
	{
		ParticleStateC state = particles.states[particles.activeState];
		UnityEngine.ParticleSystem.Particle[] cache = particles.particleCache.particles;
		for (int i = 0; i < cache.Length; i++)
		{
			cache[i].position = state.position[i % state.position.Length];
			cache[i].startColor = state.color[i % state.color.Length];
			cache[i].startSize = particles.particleScale;
		}
		particles.shurikenParticleSystem.SetParticles(cache, cache.Length);
	}
}

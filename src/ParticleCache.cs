/// <summary>
/// Holds the Shuriken particle array, filled by GetParticles after emitting.
/// </summary>
public class ParticleCache 
{
	[System.NonSerializedAttribute] public UnityEngine.ParticleSystem.Particle[] particles;
	public ParticleCache()
	{
	}
}

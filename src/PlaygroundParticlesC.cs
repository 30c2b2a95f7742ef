/// <summary>
/// A particle system whose particles take the shape of one of its states at a time.
/// </summary>
public class PlaygroundParticlesC : UnityEngine.MonoBehaviour
{
	public System.Collections.Generic.List<ParticleStateC> states = new System.Collections.Generic.List<ParticleStateC>();
	public ParticleCache particleCache;
	public UnityEngine.ParticleSystem shurikenParticleSystem;
	public float particleScale = 1f;
	public int activeState;

	/// <summary>
	/// Makes the object with its particle system, a renderer with the material, and this component
	/// with an empty cache.
	/// </summary>
	public static PlaygroundParticlesC CreateParticleObject(string name, UnityEngine.Vector3 position, UnityEngine.Quaternion rotation, float particleScale, UnityEngine.Material material)
	{
		UnityEngine.GameObject particleObject = new UnityEngine.GameObject(name);
		particleObject.transform.position = position;
		particleObject.transform.rotation = rotation;
		UnityEngine.ParticleSystem shuriken = particleObject.AddComponent<UnityEngine.ParticleSystem>();
		particleObject.AddComponent<UnityEngine.Renderer>().material = material;
		PlaygroundParticlesC particles = particleObject.AddComponent<PlaygroundParticlesC>();
		particles.shurikenParticleSystem = shuriken;
		particles.particleScale = particleScale;
		particles.particleCache = new ParticleCache();
		return particles;
	}
}

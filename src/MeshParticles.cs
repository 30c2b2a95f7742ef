/// <summary>
/// Builds a playground particle system from meshes, with one particle state per mesh and a Shuriken
/// particle buffer sized to fit the largest mesh. CreateMeshParticles creates the object, fills its
/// particle cache, builds the states, runs one update and increments the global count. The Add
/// overloads append more states later.
/// </summary>
public class MeshParticles: PlaygroundParticlesC 
{
	public MeshParticles()
	{
	}
	public static PlaygroundParticlesC CreateMeshParticles(UnityEngine.Mesh[] meshes, UnityEngine.Texture2D[] textures, UnityEngine.Texture2D[] heightMap, string name, UnityEngine.Vector3 position, UnityEngine.Quaternion rotation, float particleScale, UnityEngine.Vector3[] offsets, UnityEngine.Material material)
	{
		PlaygroundParticlesC particles = PlaygroundParticlesC.CreateParticleObject(name, position, rotation, particleScale, material);
		particles.states = new System.Collections.Generic.List<ParticleStateC>();
		int[] vertexCounts = new int[meshes.Length];		
		for(int i=0;i<meshes.Length;i++)
		{
			vertexCounts[i] = meshes[i].vertexCount;
		}
		// Largest is used as an index into vertexCounts. With counts {24, 8, 100} it yields 2, so
		// the buffer holds 100 particles.
		particles.particleCache.particles = new UnityEngine.ParticleSystem.Particle[vertexCounts[PlaygroundC.Largest(vertexCounts)]];
		// The system emits first and then reads the particles back, so the cache holds the
		// system's own particles.
		particles.shurikenParticleSystem.Emit(particles.particleCache.particles.Length);
		particles.shurikenParticleSystem.GetParticles(particles.particleCache.particles);
		// Textures and offsets are read at the same index as meshes, so each array needs at least
		// meshes.Length entries.
		for(int i=0;i<meshes.Length;i++)
		{
			particles.states.Add(new ParticleStateC());
			particles.states[i].ConstructParticles(meshes[i], textures[i], particleScale, offsets[i], "State " + i, null);
		}
		PlaygroundC.Update(particles);
		PlaygroundC.particlesQuantity++;
		return particles;
	}
	public static void Add(PlaygroundParticlesC meshParticles, UnityEngine.Mesh mesh, float scale, UnityEngine.Vector3 offset, string stateName, UnityEngine.Transform stateTransform)
	{
		meshParticles.states.Add(new ParticleStateC());
		meshParticles.states[meshParticles.states.Count-1].ConstructParticles(mesh, scale, offset, stateName, stateTransform);		
	}
	public static void Add(PlaygroundParticlesC meshParticles, UnityEngine.Mesh mesh, UnityEngine.Texture2D texture, float scale, UnityEngine.Vector3 offset, string stateName, UnityEngine.Transform stateTransform)
	{
		meshParticles.states.Add(new ParticleStateC());
		meshParticles.states[meshParticles.states.Count-1].ConstructParticles(mesh, texture, scale, offset, stateName, stateTransform);
	}	
}

/// <summary>
/// One shape the particles can take: a position and colour for each vertex of a mesh.
/// </summary>
public class ParticleStateC
{
	public string stateName;
	public UnityEngine.Transform stateTransform;
	public UnityEngine.Vector3[] position;
	public UnityEngine.Color32[] color;

	public void ConstructParticles(UnityEngine.Mesh mesh, float scale, UnityEngine.Vector3 offset, string stateName, UnityEngine.Transform stateTransform)
	{
		ConstructParticles(mesh, null, scale, offset, stateName, stateTransform);
	}

	/// <summary>
	/// Each vertex gives vertex * scale + offset, coloured by the texture's pixel at its uv, or
	/// white without a texture.
	/// </summary>
	public void ConstructParticles(UnityEngine.Mesh mesh, UnityEngine.Texture2D texture, float scale, UnityEngine.Vector3 offset, string stateName, UnityEngine.Transform stateTransform)
	{
		this.stateName = stateName;
		this.stateTransform = stateTransform;
		position = new UnityEngine.Vector3[mesh.vertexCount];
		color = new UnityEngine.Color32[mesh.vertexCount];
		for (int i = 0; i < mesh.vertexCount; i++)
		{
			position[i] = mesh.vertices[i] * scale + offset;
			color[i] = texture == null ? UnityEngine.Color.white : texture.GetPixel(System.Math.Min((int)(mesh.uv[i].x * texture.width), texture.width - 1), System.Math.Min((int)(mesh.uv[i].y * texture.height), texture.height - 1));
		}
	}
}

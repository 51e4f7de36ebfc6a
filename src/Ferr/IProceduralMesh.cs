namespace Ferr
{
	/** An object that builds its own mesh. */
	public interface IProceduralMesh
	{
		/// <summary>
		/// Both members are getters only, so callers can reach the mesh but cannot replace it here.
		/// </summary>
		UnityEngine.Mesh       MeshData   { get; }
		UnityEngine.MeshFilter MeshFilter { get; }

		void Build(bool aFullBuild);
	}
}

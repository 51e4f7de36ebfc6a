/** Something that can be rebuilt from a path. */
public interface Ferr2D_IPath
{
	/// <summary>
	/// Implementers decide what a call with false may skip.
	/// </summary>
	void Build(bool aFullRebuild);
}

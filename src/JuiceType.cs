/** Flags describing which transform channels an effect touches. */
public enum JuiceType
{
	/// <summary>
	/// Each channel is a distinct power of two, so flags combine with |. For example, ScaleXYZ = 1
	/// | 2 | 4 = 7.
	/// </summary>
	ScaleX       = 1,
	ScaleY       = 2,
	ScaleZ       = 4,
	ScaleXYZ     = ScaleX | ScaleY | ScaleZ,
	TranslateX   = 8,
	TranslateY   = 16,
	TranslateZ   = 32,
	TranslateXYZ = TranslateX | TranslateY | TranslateZ,
	RotationX    = 64,
	RotationY    = 128,
	RotationZ    = 256,
	RotationXYZ  = RotationX | RotationY | RotationZ
}

namespace Ferr
{
	/** An object that can be painted with a blend brush. */
	public interface IBlendPaintable
	{
		/// <summary>
		/// Getter only, so callers read the flag but cannot set it through this interface.
		/// </summary>
		bool OverridePainting { get; }

		void OnPaint(UnityEngine.Vector3 aBrushPoint, float aBrushSize, float aBrushStrength, UnityEngine.Color aColor);
		bool OnSetPaintObject();
		void OnBeginPaint();
		void OnEndPaint();
	}
}

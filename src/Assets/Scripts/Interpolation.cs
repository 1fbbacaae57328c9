namespace Assets.Scripts
{
	/// <summary>
	/// A curve over [0, 1], used to ease animations.
	/// </summary>
	public interface Interpolation
	{
		float apply(float f);
	}
}

/*
 * Easing curves that map progress f, normally 0 to 1, to an eased value; shared instances serve
 * the stateless curves, and Mix chains two curves.
 */
namespace Assets.Scripts
{





public class Interpolations 
{
	public static Interpolation linear = new Linear();
	public static Interpolation sine = new Sine();
	public static Interpolation sineIn = new SineIn();
	public static Interpolation sineOut = new SineOut();
}

public class Linear : Interpolation {
	public float apply (float f){
		return f;
	}
}

public class SwingOut : Interpolation {
	float scale;
	public  SwingOut (float scale){
		this.scale = scale;
	}
	/// <summary>
	/// Overshoots past 1 before settling; with scale 2, a = 0.8 gives about 1.06.
	/// </summary>
	public float apply (float a) {
		a -= 1;
		return a * a * ((scale + 1) * a + scale) + 1;
	}
}


public class SineIn : Interpolation 
{
	public float apply (float a) {
		// Starts slowly: 0 at a = 0, about 0.29 at a = 0.5, and 1 at a = 1.
		return (float)(1 - System.Math.Cos(a * System.Math.PI / 2));
	}
}

public class SineOut : Interpolation 
{
	public float apply (float a) {
		return (float) System.Math.Sin(a * System.Math.PI / 2);
	}
}

public class Sine : Interpolation 
{
	public float apply (float f) {
		// Eases in and out, giving 0, 0.5 and 1 at f = 0, 0.5 and 1.
		return (float) ((1 - System.Math.Cos(f * System.Math.PI)) / 2);
	}
}

public class Parabola : Interpolation {
	public float len;
	public Parabola(float len){
		this.len=len;
	}

	/// <summary>
	/// Returns 1 at both ends and 1 + len at f = 0.5, where x is 0.
	/// </summary>
	public float apply (float f) {
		var x = f * 2f - 1;
		float y = - (x * x - 1) * len;
		return 1f + y;
	}
}

public class Mix : Interpolation 
{
		Interpolation i0, i1;
		public float t0;
		public Mix(Interpolation i0, Interpolation i1, float t0){
			this.i0 = i0;
			this.i1 = i1;
			this.t0 = t0;
		}
		public float apply (float  f) {
			// Rescales each part to 0..1; with t0 = 0.25, f = 0.625 becomes (0.625 - 0.25) / 0.75
			// = 0.5 for i1.
			return f <= t0 ? i0.apply(f / t0) : i1.apply((f - t0) / (1 - t0));
		}
}

}

/*
 * Lets a cubic Bezier curve be sampled evenly by length. The constructor builds a table of
 * cumulative lengths, map turns a length fraction into the curve parameter, and point evaluates
 * the curve there.
 */
using UnityEngine;

/// <summary>
/// Simplified Bezier path
/// </summary>
public class LTBezier {
	
	public float length;
	
	private Vector3 a;
	private Vector3 aa;
	private Vector3 bb;
	private Vector3 cc;
	
	private float len;
	private float[] arcLengths;
	
	public LTBezier( Vector3 a, Vector3 b, Vector3 c, Vector3 d, float precision ){
		this.a = a;
		// Power-form coefficients, so bezierPoint computes a + cc·t + bb·t² + aa·t³ by Horner's
		// rule.
		aa = (-a + 3f*(b-c) + d);
		bb = (3f*(a+c) - 6f*b);
		cc = (3f*(b-a));
		
		// len is the number of sample segments: precision 0.1 gives 10 segments and an 11-entry
		// table of summed chord lengths.
		this.len = 1.0f/precision;
		arcLengths = new float[(int)this.len + 1];
		arcLengths[0] = 0;
		
		Vector3 ov = a;
		Vector3 v;
		float clen = 0.0f;
		for( int i = 1; i <= this.len; i++ ) {
			v = bezierPoint(i * precision);
			clen += (ov-v).magnitude;
			this.arcLengths[i] = clen;
			ov = v;
		}
		this.length = clen;
	}
	
	private float map(float u)
	{
		float targetLength = u * this.arcLengths[(int)this.len];
		int low = 0, high = (int)this.len, index = 0;
		while (low < high)
		{
			index = low + (((high - low) / 2) | 0);
			if (this.arcLengths[index] < targetLength)
			{
				low = index+1;
			} else
			{
				high = index;
			}
		}
		if (this.arcLengths[index] > targetLength) { index--; }
		if (index < 0) { index = 0; }
		// Binary search finds the last sample not past the target, then interpolates. With len 10,
		// total length 20, u = 0.5, arcLengths[4] = 8 and arcLengths[5] = 12, this gives (4 + 0.5)
		// / 10 = 0.45.
		return (index + (targetLength - this.arcLengths[index]) / (this.arcLengths[index + 1] - this.arcLengths[index])) / this.len;
	}

	private Vector3 bezierPoint(float t)
	{
		return ((aa*t + bb)*t + cc)*t + a;
	}
	
	/// <summary>
	/// Returns a point given at a certain ratio (0-1) of the curve
	/// </summary>
    public Vector3 point(float t)
    {
        return bezierPoint(this.map(t));
    }

}

/*
 * Horizontal extents of a city background chunk, as ParallaxBg measures them from its collider:
 * the inner half span, the full span and the half width, used to recycle the chunks.
 */
public struct ObjBounds
{
    public float halfMinX;
    public float halfMaxX;
    public float fullMinX;
    public float fullMaxX;
    public float extends;

    public ObjBounds(float _halfMinX, float _halfMaxX, float _fullMinX, float _fullMaxX, float _extends)
    {
        halfMinX = _halfMinX;
        halfMaxX = _halfMaxX;
        fullMinX = _fullMinX;
        fullMaxX = _fullMaxX;
        extends = _extends;
    }
}

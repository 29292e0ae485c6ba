// Stand-in for LeanTweenType (LeanTween tweening library): the eases the game's scripts name, with their curves.
using System;

/// <summary>
/// Here linear is 0, while LeanTween's own enum begins with notUsed and holds many more eases, such
/// as easeInQuad, so the numbers behind the named types differ.
/// </summary>
public enum LeanTweenType
{
    linear,
    easeOutQuad,
    easeInOutQuad,
    easeOutCubic,
    easeInOutCubic,
    easeInQuart,
    easeOutQuart,
    easeInOutQuart,
    easeOutQuint,
    easeInSine,
    easeOutSine,
    easeInOutSine,
    easeOutExpo,
    easeInOutExpo,
    easeInElastic,
    easeOutElastic,
    easeInOutElastic,
    easeOutBounce,
    easeSpring
}

// Maps a fraction of a tween's time (0..1) to a fraction of its way (0 at the start value, 1 at the end value).
internal static class LTEase
{
    internal static float Apply(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeOutQuad: return Out(t, 2);
            case LeanTweenType.easeInOutQuad: return InOut(t, 2);
            case LeanTweenType.easeOutCubic: return Out(t, 3);
            case LeanTweenType.easeInOutCubic: return InOut(t, 3);
            case LeanTweenType.easeInQuart: return In(t, 4);
            case LeanTweenType.easeOutQuart: return Out(t, 4);
            case LeanTweenType.easeInOutQuart: return InOut(t, 4);
            case LeanTweenType.easeOutQuint: return Out(t, 5);
            case LeanTweenType.easeInSine: return 1f - MathF.Cos(t * MathF.PI / 2f);
            case LeanTweenType.easeOutSine: return MathF.Sin(t * MathF.PI / 2f);
            case LeanTweenType.easeInOutSine: return (1f - MathF.Cos(t * MathF.PI)) / 2f;
            case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
            case LeanTweenType.easeInOutExpo:
                if (t <= 0f || t >= 1f)
                {
                    return t <= 0f ? 0f : 1f;
                }
                return t < 0.5f ? MathF.Pow(2f, 20f * t - 10f) / 2f : 1f - MathF.Pow(2f, 10f - 20f * t) / 2f;
            case LeanTweenType.easeInElastic:
                if (t <= 0f || t >= 1f)
                {
                    return t <= 0f ? 0f : 1f;
                }
                return -MathF.Pow(2f, 10f * t - 10f) * MathF.Sin((10f * t - 10.75f) * 2f * MathF.PI / 3f);
            case LeanTweenType.easeOutElastic:
                if (t <= 0f || t >= 1f)
                {
                    return t <= 0f ? 0f : 1f;
                }
                return MathF.Pow(2f, -10f * t) * MathF.Sin((10f * t - 0.75f) * 2f * MathF.PI / 3f) + 1f;
            case LeanTweenType.easeInOutElastic:
                if (t <= 0f || t >= 1f)
                {
                    return t <= 0f ? 0f : 1f;
                }
                float wave = MathF.Sin((20f * t - 11.125f) * 2f * MathF.PI / 4.5f);
                return t < 0.5f ? -MathF.Pow(2f, 20f * t - 10f) * wave / 2f : MathF.Pow(2f, 10f - 20f * t) * wave / 2f + 1f;
            case LeanTweenType.easeOutBounce: return Bounce(t);
            // This spring curve belongs to the stub; LeanTween's easeSpring uses a sine-based
            // formula, so its overshoot and timing differ.
            case LeanTweenType.easeSpring:
                // Overshoots past the end, swings back and settles on it.
                return 1f - MathF.Pow(1f - t, 3f) * MathF.Cos(3f * MathF.PI * t);
            default: return t;
        }
    }

    private static float In(float t, int power)
    {
        return MathF.Pow(t, power);
    }

    private static float Out(float t, int power)
    {
        return 1f - MathF.Pow(1f - t, power);
    }

    private static float InOut(float t, int power)
    {
        return t < 0.5f ? MathF.Pow(2f, power - 1) * MathF.Pow(t, power) : 1f - MathF.Pow(2f - 2f * t, power) / 2f;
    }

    // Falls onto the end value and bounces on it three times, each bounce lower.
    private static float Bounce(float t)
    {
        const float k = 7.5625f;
        if (t < 1f / 2.75f)
        {
            return k * t * t;
        }
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return k * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return k * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return k * t * t + 0.984375f;
    }
}

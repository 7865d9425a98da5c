/*
 * A light-type source whose stored resource sets a sprite's opacity. The ratio of the current
 * amount to the default amount, times the alpha read at start, becomes the sprite alpha. An
 * optional dark overlay moves the opposite way. Start applies this once, and each resource change
 * reapplies it.
 */
using UnityEngine;

public class LightSource : Source {
    private Light light;
    private SpriteRenderer spriteRenderer;
    public SpriteRenderer PBlackRenderer;

    protected override void Start() {
        base.Start();
        spriteRenderer = GetComponent<SpriteRenderer>();
        DefaultCursorType = CursorTypeEnum.Light;
        light = GetComponent<Light>();
        DefaultIntensity = spriteRenderer.color.a;
        CurrentIntensity = spriteRenderer.color.a;
        // For example, 50 of a default 100 with a start alpha of 0.8 gives a ratio of 0.5 and an
        // intensity of 0.4.
        IntensityRatio = (Mathf.Abs(CurrentResourceAmount) / DefaultResourceAmount);
        var intensity = DefaultIntensity * IntensityRatio;
        SetLightIntensity(intensity);
    }

    public override float AddResourceAmount(float val) {
        // Draining an empty source returns zero before reaching the base, so no broadcast check
        // runs and nothing changes.
        if (CurrentResourceAmount <= 0 && val <= 0) return 0.0f;
        var alteredVal = base.AddResourceAmount(val);
        var intensity = DefaultIntensity * IntensityRatio;
        SetLightIntensity(intensity);

        return alteredVal;
    }

    public void SetLightIntensity(float intensity) {
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, intensity);
        var PBintensity = 1 - intensity - .2f;
        PBintensity = PBintensity <= 0f ? 0f : PBintensity;
        PBintensity = PBintensity >= .8f ? .8f : PBintensity;
        // The overlay alpha is 1 − intensity − 0.2 within 0–0.8, e.g. intensity 0.5 gives 0.3.
        if (PBlackRenderer != null) PBlackRenderer.color = new Color(PBlackRenderer.color.r, PBlackRenderer.color.g, PBlackRenderer.color.b, PBintensity);
    }
}

/*
 * A sound-type source whose stored resource sets its AudioSource volume and pitch. The volume read
 * at start is the full-volume reference, scaled by the fill ratio.
 */
using UnityEngine;

public class SoundSource : Source {

    public AudioSource audioSource;

    protected override void Start() {
        base.Start();
        audioSource = GetComponent<AudioSource>();
        DefaultIntensity = audioSource.volume;
        CurrentIntensity = audioSource.volume;
        DefaultCursorType = CursorTypeEnum.Sound;
    }

    public override float AddResourceAmount(float val) {
        if (CurrentResourceAmount <= 0 && val <= 0) return 0.0f;
        var alteredVal = base.AddResourceAmount(val);
        var intensity = DefaultIntensity * IntensityRatio;
        // Pitch runs from −2 when empty to 1 when full, so half full gives −0.5. Lerp clamps the
        // ratio, so overfilling holds pitch at 1 while volume keeps rising.
        var pitch = Mathf.Lerp(-2, 1, IntensityRatio);
        SetAudioSourceVolume(intensity, pitch);
        return alteredVal;
    }

    private void SetAudioSourceVolume(float volume, float pitch) {
        audioSource.volume = volume;
        audioSource.pitch = pitch;
    }
}

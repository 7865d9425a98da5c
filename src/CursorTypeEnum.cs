/// <summary>
/// Names the cursor kinds: read, sound, light, and a default one.
/// </summary>
public enum CursorTypeEnum
{
    Read,
    Sound,
    Light,
    Default
}

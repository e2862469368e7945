/*
 * Bloom blend choice: Screen is 0 and the default, Add is 1.
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum BloomScreenBlendMode 
    {
        Screen,
        Add
    }
}

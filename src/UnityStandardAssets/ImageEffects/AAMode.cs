/*
 * Anti-aliasing technique choices, int-backed, valued 0 to 6 in declared order.
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum AAMode : int
    {
        FXAA2,
        FXAA3Console,
        FXAA1PresetA,
        FXAA1PresetB,
        NFAA,
        SSAA,
        DLAA,
    }
}

/*
 * Lens flare styles: Ghosting 0, Anamorphic 1, Combined 2, by declared order.
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum LensflareStyle34 
    {
        Ghosting,
        Anamorphic,
        Combined,
    }
}

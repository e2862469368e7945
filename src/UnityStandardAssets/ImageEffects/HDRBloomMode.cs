/*
 * HDR bloom setting with implicit values: Auto 0, On 1, Off 2.
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum HDRBloomMode 
    {
        Auto, On, Off,
    }
}

/*
 * Declares three modes, Auto, On and Off, implicitly numbered 0 to 2.
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum HDRBloomMode
    {
        Auto,
        On,
        Off,
    }
}

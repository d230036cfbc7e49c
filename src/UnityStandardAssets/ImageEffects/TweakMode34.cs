/*
 * Declares two modes, Basic and Complex, implicitly numbered 0 and 1.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum TweakMode34
	{
		Basic,
		Complex,
	}
}

/*
 * Names four tonemapping choices, with Disabled as the zero default value.
 */
namespace AmplifyColor
{
	public enum Tonemapping
	{
		Disabled,
		Photographic,
		FilmicHable,
		FilmicACES
	};
}

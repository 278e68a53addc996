// Stand-in for the GDELocalize package's Language constants: its Chinese is the same value as LanguageCode.CN.
namespace GDELocalize
{
	public static class Language
	{
		public const LanguageCode Chinese = LanguageCode.CN;
	}
}

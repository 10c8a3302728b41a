/// <summary>
/// Language ids, in the order of Utils.cinematextdata. s_language holds the seven names in their own
/// words, then, maxLanLenth further on, the word for "language" in each, which the settings button shows.
/// </summary>
public class languageConstant
{
	public const int en = 0;
	public const int cn = 1;
	public const int de = 2;
	public const int fr = 3;
	public const int ru = 4;
	public const int pt = 5;
	public const int cn_f = 6;

	public const int maxLanLenth = 7;

	public static string[] s_language = new string[]{"English", "简体中文", "Deutsch", "Français", "Русский", "Português", "繁體中文",
		"Language", "语言", "Sprache", "Langue", "Язык", "Idioma", "語言"};
}

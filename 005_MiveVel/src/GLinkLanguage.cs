/// <summary>
/// Holds language codes as string constants, mostly two letters. The Chinese variants add an
/// underscore region suffix, as in zh_CN and zh_TW, and Indonesian is written "in".
/// </summary>
public class GLinkLanguage
{
    public const string KOREAN = "ko";
    public const string ENGLISH = "en";
    public const string JAPANESE = "ja";
    public const string CHINESE_SIMPLIFIED = "zh_CN";
    public const string CHINESE_TRADITIONAL = "zh_TW";
    public const string THAI = "th";
    public const string SPANISH = "es";
    public const string GERMAN = "de";
    public const string FRENCH = "fr";
    public const string RUSSIAN = "ru";
    public const string INDONESIAN = "in";
    public const string VIETNAMESE = "vi";
    public const string ITALIAN = "it";
    public const string PORTUGUESE = "pt";
    public const string TURKISH = "tr";
}

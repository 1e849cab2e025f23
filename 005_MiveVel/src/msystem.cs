/// <summary>
/// Static name-validation helpers that classify each char as Hangul, ASCII letter, ASCII digit or a
/// caller-supplied extra. IsEnableString rejects any Hangul and allows letters, digits and listed
/// extras, while IsCheckEnglish only asks whether any ASCII letter occurs.
/// </summary>
public static class msystem
{
    #region 한 글자라도 영어 포함되어 있는 체크
    /// <summary>
    /// 한 글자라도 영어 포함되어 있는 체크
    /// </summary>
    public static bool IsCheckEnglish(string arg_String, string arg_AllowedCharacters)
    {

        for (int i = 0; i < arg_String.Length; i++)
        {

            if (IsEnglish(arg_String[i]))
                return true;

        }

        return false;
    }
    #endregion

    #region 허용된 문자만 포함되어 있는지 체크
    /// <summary>
    /// 허용된 문자만 포함되어 있는지 체크
    /// </summary>
    public static bool IsEnableString(string arg_String, string arg_AllowedCharacters)
    {

        // An empty string passes; e.g. "ab_1" with allowed "_" passes, "ab-1" fails at '-', and
        // any Hangul fails at once.
        for (int i = 0; i < arg_String.Length; i++)
        {

            if (IsKorean(arg_String[i]))
                return false;

            if (IsEnglish(arg_String[i]))
                continue;

            if (IsNumeric(arg_String[i]))
                continue;

            if (!IsAllowedCharacter(arg_String[i], arg_AllowedCharacters))
                return false;

        }

        return true;
    }
    #endregion

    #region - 내부
    static bool IsKorean(char ch)
    {

        // Covers Hangul syllables U+AC00–U+D7A3 and compatibility jamo U+3131–U+318E.
        if ((0xAC00 <= ch && ch <= 0xD7A3) ||
            (0x3131 <= ch && ch <= 0x318E))
            return true;

        return false;
    }

    static bool IsEnglish(char ch)
    {

        // ASCII only, so accented letters such as 'é' fall through.
        if ('a' <= ch && ch <= 'z' ||
            'A' <= ch && ch <= 'Z')
            return true;

        return false;
    }

    static bool IsNumeric(char ch)
    {

        if ('0' <= ch && ch <= '9')
            return true;

        return false;
    }

    static bool IsAllowedCharacter(char ch, string allowedCharacters)
    {

        return allowedCharacters.Contains(ch.ToString());
    }
    #endregion

    public static int AREA_ID_EXPLORATION = 10;
}

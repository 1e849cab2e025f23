/*
 * A lazily created singleton that prepares dialogue strings for display. ReplaceReservedWord swaps
 * {username} for the nickname read when the instance was first created. SplitText breaks text into
 * display units for TalkPlayer's typewriter: single characters, or a whole run that starts at '<'
 * and ends at the second '>' after it.
 */
using System.Collections.Generic;

public class TextSplitter
{
    private static TextSplitter instance;

    private List<ReservedWord> reservedWords;//각 문단마다 적용 될 단어
    private List<Bracket> brackets; // 괄호로 쌓인 문자

    public TextSplitter() { }

    public static TextSplitter Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TextSplitter();
                instance.Initialize();
            }
            return instance;
        }
    }

    private void Initialize()
    {
        reservedWords = new List<ReservedWord>();
        // The nickname is read once here, so a later change to UserInfo.User_Nickname is not seen
        // by this instance.
        reservedWords.Add(new ReservedWord("{username}", UserInfo.User_Nickname));

        brackets = new List<Bracket>();
        brackets.Add(new Bracket('<', '>'));
    }

    public List<string> SplitText(string text)
    {
        return SplitBracket(text);
    }

    public string ReplaceReservedWord(string text)
    {
        foreach (ReservedWord word in reservedWords)
        {
            // String.Replace is ordinal and case-sensitive, and it replaces every occurrence.
            text = text.Replace(word.word, word.replacement);
        }

        return text;
    }

    /// <summary>
    /// Example: "a&lt;b&gt;x&lt;/b&gt;c" splits into "a", "&lt;b&gt;x&lt;/b&gt;", "c", with i
    /// jumping to the second '&gt;' so the run is not emitted again.
    /// </summary>
    private List<string> SplitBracket(string text)
    {
        List<string> result = new List<string>();
        char[] chars = text.ToCharArray();

        for (int i = 0; i < text.Length; i++)
        {
            char current = chars[i];

            // Only '<' is registered, so every other character has no bracket and is added alone.
            Bracket bracket = brackets.Find(m => { return m.prefix == current; });

            if (bracket == null)
            {
                result.Add(current.ToString());
                continue;
            }

            int matched = 0;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            for (int j = i; j < text.Length; j++)
            {
                char currentChar = chars[j];

                sb.Append(currentChar);

                if (currentChar == bracket.suffix)
                {
                    matched++;
                    if (matched == 2)
                    {
                        result.Add(sb.ToString());
                        i = j;
                        break;
                    }
                }
            }

            // With fewer than two '>' after it, only the '<' is emitted and scanning goes on from
            // the next character; for example, "<b>x" gives "<", "b", ">", "x".
            if (matched < 2)
            {
                result.Add(current.ToString());
            }
        }

        return result;
    }

    class ReservedWord
    {
        public string word;
        public string replacement;

        public ReservedWord(string word, string replacement)
        {
            this.word = word;
            this.replacement = replacement;
        }
    }

    class Bracket
    {
        public char prefix;
        public char suffix;

        public Bracket(char prefix, char suffix)
        {
            this.prefix = prefix;
            this.suffix = suffix;
        }
    }
}

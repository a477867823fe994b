/*
 * Converts logical-order Arabic text into positional presentation glyphs in reversed,
 * left-to-right order. Arabize first folds lam-alef pairs into single placeholder characters. It
 * then picks an initial, medial, final or isolated glyph for each letter from its neighbours and
 * finally reverses the string while keeping ASCII digit runs readable. AsciiToArabic maps ASCII
 * characters to Arabic ones one at a time. Before four alef forms it adds a lam so that the result
 * fits Arabize's lam-alef step.
 */
namespace BelteDex.JamLogic.MultiEngine {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;

  public class International {
    /// <summary>
    /// The four positional forms of one character. Arabize chooses one of them from the characters
    /// on either side.
    /// </summary>
    private class ArabCodes {
      public ArabCodes(char character, char endGlyph, char iniGlyph, char midGlyph, char isoGlyph) {
        Character = character;
        EndGlyph  = endGlyph;
        IniGlyph  = iniGlyph;
        MidGlyph  = midGlyph;
        IsoGlyph  = isoGlyph;
      }

      public char Character {
        get;
        private set;
      }

      public char EndGlyph {
        get;
        private set;
      }

      public char IniGlyph {
        get;
        private set;
      }

      public char MidGlyph {
        get;
        private set;
      }

      public char IsoGlyph {
        get;
        private set;
      }
    }

    /// <summary>
    /// Searched linearly by Character; entries whose forms are all the same leave the character
    /// unchanged. The four mark entries stand for lam-alef pairs and map to ligature glyphs.
    /// Arabic-Indic digits become ASCII digits in every position.
    /// </summary>
    private static readonly ArabCodes[] ArabCodesTable = {
      new ArabCodes('!', '!', '!', '!', '!'),
      new ArabCodes('@', '@', '@', '@', '@'),
      new ArabCodes('#', '#', '#', '#', '#'),
      new ArabCodes('\\', '\\', '\\', '\\', '\\'),
      new ArabCodes('/', '/', '/', '/', '/'),
      new ArabCodes('~', '~', '~', '~', '~'),
      new ArabCodes('$', '$', '$', '$', '$'),
      new ArabCodes('%', '%', '%', '%', '%'),
      new ArabCodes('?', '?', '?', '?', '?'),
      new ArabCodes('¿', '¿', '¿', '¿', '¿'),
      new ArabCodes('&', '&', '&', '&', '&'),
      new ArabCodes('*', '*', '*', '*', '*'),
      new ArabCodes('(', '(', '(', '(', '('),
      new ArabCodes(')', ')', ')', ')', ')'),
      new ArabCodes('_', '_', '_', '_', '_'),
      new ArabCodes('-', '-', '-', '-', '-'),
      new ArabCodes('=', '=', '=', '=', '='),
      new ArabCodes('+', '+', '+', '+', '+'),
      new ArabCodes(':', ':', ':', ':', ':'),
      new ArabCodes('.', '.', '.', '.', '.'),
      new ArabCodes('"', '"', '"', '"', '"'),
      new ArabCodes('|', '|', '|', '|', '|'),
      new ArabCodes(',', ',', ',', ',', ','),
      new ArabCodes(';', ';', ';', ';', ';'),
      new ArabCodes('<', '<', '<', '<', '<'),
      new ArabCodes('>', '>', '>', '>', '>'),
      new ArabCodes('÷', '÷', '÷', '÷', '÷'),
      new ArabCodes('×', '×', '×', '×', '×'),
      new ArabCodes('ّ', 'ّ', 'ّ', 'ّ', 'ّ'),
      new ArabCodes('؟', '؟', '؟', '؟', '؟'),
      new ArabCodes('؛', '؛', '؛', '؛', '؛'),
      new ArabCodes('،', '،', '،', '،', '،'),
      new ArabCodes('ـ', 'ـ', 'ـ', 'ـ', 'ـ'),
      new ArabCodes('ء', 'ﺀ', 'ﺀ', 'ﺀ', 'ﺀ'),
      new ArabCodes('آ', 'ﺂ', 'ﺁ', 'ﺂ', 'ﺁ'),
      new ArabCodes('أ', 'ﺄ', 'ﺃ', 'ﺄ', 'ﺃ'),
      new ArabCodes('ؤ', 'ﺆ', 'ﺅ', 'ﺆ', 'ﺅ'),
      new ArabCodes('إ', 'ﺈ', 'ﺇ', 'ﺈ', 'ﺇ'),
      new ArabCodes('ئ', 'ﺊ', 'ﺋ', 'ﺌ', 'ﺉ'),
      new ArabCodes('ا', 'ﺎ', 'ﺍ', 'ﺎ', 'ﺍ'),
      new ArabCodes('ب', 'ﺐ', 'ﺑ', 'ﺒ', 'ﺏ'),
      new ArabCodes('ة', 'ﺔ', 'ﺓ', 'ﺔ', 'ﺓ'),
      new ArabCodes('ت', 'ﺖ', 'ﺗ', 'ﺘ', 'ﺕ'),
      new ArabCodes('ث', 'ﺚ', 'ﺛ', 'ﺜ', 'ﺙ'),
      new ArabCodes('ج', 'ﺞ', 'ﺟ', 'ﺠ', 'ﺝ'),
      new ArabCodes('ح', 'ﺢ', 'ﺣ', 'ﺤ', 'ﺡ'),
      new ArabCodes('خ', 'ﺦ', 'ﺧ', 'ﺨ', 'ﺥ'),
      new ArabCodes('د', 'ﺪ', 'ﺩ', 'ﺪ', 'ﺩ'),
      new ArabCodes('ذ', 'ﺬ', 'ﺫ', 'ﺬ', 'ﺫ'),
      new ArabCodes('ر', 'ﺮ', 'ﺭ', 'ﺮ', 'ﺭ'),
      new ArabCodes('ز', 'ﺰ', 'ﺯ', 'ﺰ', 'ﺯ'),
      new ArabCodes('س', 'ﺲ', 'ﺳ', 'ﺴ', 'ﺱ'),
      new ArabCodes('ش', 'ﺶ', 'ﺷ', 'ﺸ', 'ﺵ'),
      new ArabCodes('ص', 'ﺺ', 'ﺻ', 'ﺼ', 'ﺹ'),
      new ArabCodes('ض', 'ﺾ', 'ﺿ', 'ﻀ', 'ﺽ'),
      new ArabCodes('ط', 'ﻂ', 'ﻃ', 'ﻄ', 'ﻁ'),
      new ArabCodes('ظ', 'ﻆ', 'ﻇ', 'ﻈ', 'ﻅ'),
      new ArabCodes('ع', 'ﻊ', 'ﻋ', 'ﻌ', 'ﻉ'),
      new ArabCodes('غ', 'ﻎ', 'ﻏ', 'ﻐ', 'ﻍ'),
      new ArabCodes('ف', 'ﻒ', 'ﻓ', 'ﻔ', 'ﻑ'),
      new ArabCodes('ق', 'ﻖ', 'ﻗ', 'ﻘ', 'ﻕ'),
      new ArabCodes('ك', 'ﻚ', 'ﻛ', 'ﻜ', 'ﻙ'),
      new ArabCodes('ل', 'ﻞ', 'ﻟ', 'ﻠ', 'ﻝ'),
      new ArabCodes('م', 'ﻢ', 'ﻣ', 'ﻤ', 'ﻡ'),
      new ArabCodes('ن', 'ﻦ', 'ﻧ', 'ﻨ', 'ﻥ'),
      new ArabCodes('ه', 'ﻪ', 'ﻫ', 'ﻬ', 'ﻩ'),
      new ArabCodes('و', 'ﻮ', 'ﻭ', 'ﻮ', 'ﻭ'),
      new ArabCodes('ى', 'ﻰ', 'ﻯ', 'ﻰ', 'ﻯ'),
      new ArabCodes('ي', 'ﻲ', 'ﻳ', 'ﻴ', 'ﻱ'),
      new ArabCodes('ً', 'ﻶ', 'ﻵ', 'ﻶ', 'ﻵ'),
      new ArabCodes('ٌ', 'ﻸ', 'ﻷ', 'ﻸ', 'ﻷ'),
      new ArabCodes('ٍ', 'ﻺ', 'ﻹ', 'ﻺ', 'ﻹ'),
      new ArabCodes('َ', 'ﻼ', 'ﻻ', 'ﻼ', 'ﻻ'),
      new ArabCodes('٠', '0', '0', '0', '0'),
      new ArabCodes('١', '1', '1', '1', '1'),
      new ArabCodes('٢', '2', '2', '2', '2'),
      new ArabCodes('٣', '3', '3', '3', '3'),
      new ArabCodes('٤', '4', '4', '4', '4'),
      new ArabCodes('٥', '5', '5', '5', '5'),
      new ArabCodes('٦', '6', '6', '6', '6'),
      new ArabCodes('٧', '7', '7', '7', '7'),
      new ArabCodes('٨', '8', '8', '8', '8'),
      new ArabCodes('٩', '9', '9', '9', '9')
    };

    /// <summary>
    /// Characters treated as joining on both sides. They count as a neighbour both before and after
    /// a letter.
    /// </summary>
    private static readonly char[] TheSet1 = {'ج', 'ح', 'خ', 'ه', 'ع', 'غ', 'ف', 'ق', 'ث', 'ص', 'ض', 'ط', 'ك', 'م', 'ن', 'ت',
                                              'ل', 'ب', 'ي', 'س', 'ش', 'ظ', 'ّ', '؟', '؛', 'ج', 'ئ', '،', 'ـ'};

    /// <summary>
    /// Characters that count only as a following neighbour, never as a preceding one. A letter
    /// after one of them therefore starts a new joined group.
    /// </summary>
    private static readonly char[] TheSet2 = {'ا', 'أ', 'إ', 'آ', 'د', 'ذ', 'ر', 'ز', 'و', 'ؤ', 'ة', 'ى', 'ً', 'ٌ', 'ٍ', 'َ'};

    /// <summary>
    /// A null input throws at the first Replace. Shapes are chosen on the logical-order string, and
    /// only the final step reverses it.
    /// </summary>
    public static string Arabize(string input) {
      // Because LAM isn't Unicode-compliant, some characters must be hard-coded first
      input = input.Replace("لآ", "ً");
      input = input.Replace("لأ", "ٌ");
      input = input.Replace("لإ", "ٍ");
      input = input.Replace("لا", "َ");

      // Copied after the replacements so input and convertedString have equal length and index n
      // means the same character in both. Glyphs are written to the copy while neighbours are read
      // from input, so earlier substitutions never affect later choices.
      StringBuilder convertedString = new StringBuilder(input);
      for (int n = 0; n < input.Length; n++) {
        char c = input.ElementAt(n);
        // 1569 to 1641 is U+0621 to U+0669. Only characters in that range are looked up. Anything
        // else, a space for instance, is kept as it is and breaks joining for the letters beside
        // it.
        if ((c >= 1569) && (c <= 1641)) {
          int i;
          // The table has 83 entries, so i ends equal to the table count exactly when nothing
          // matched, and such a character is left unchanged.
          for (i = 0; i < 83; i++) {
            if (ArabCodesTable[i].Character == input.ElementAt(n)) {
              break;
            }
          }

          if (i != ArabCodesTable.Count()) {
            bool posterior;

            if (n == input.Length - 1) {
              posterior = false;
            } else {
              posterior = TheSet1.Contains(input.ElementAt(n + 1)) || TheSet2.Contains(input.ElementAt(n + 1));
            }

            // Example: in "بد" the ب has no left neighbour and the next character is in TheSet2,
            // so it gets the initial form ﺑ. The د follows a TheSet1 letter and is last, so it
            // gets the final form ﺪ.
            bool anterior = (n != 0) && TheSet1.Contains(input.ElementAt(n - 1));

            if (anterior && posterior) {
              convertedString[n] = ArabCodesTable[i].MidGlyph;
            }

            if (anterior && !posterior) {
              convertedString[n] = ArabCodesTable[i].EndGlyph;
            }

            if (!anterior && posterior) {
              convertedString[n] = ArabCodesTable[i].IniGlyph;
            }

            if (!anterior && !posterior) {
              convertedString[n] = ArabCodesTable[i].IsoGlyph;
            }
          }
        }
      }

      return ArabicReverse(convertedString.ToString());
    }

    /// <summary>
    /// Reverses the whole string, then flips each run of ASCII digits back, so "ab12" becomes
    /// "21ba" and then "12ba". Only 0 to 9 form a run, so in "1.5" the dot splits it and the result
    /// is "5.1".
    /// </summary>
    private static string ArabicReverse(string s) {
      StringBuilder ssb = new StringBuilder();

      char[] charArray = s.ToCharArray();
      Array.Reverse(charArray);
      s = new string(charArray);
      int x = 0;
      while (x < s.Length) {
        if ((s[x] >= '0') && (s[x] <= '9')) {
          StringBuilder number = new StringBuilder();
          while ((x < s.Length) && (s[x] >= '0') && (s[x] <= '9')) {
            number.Append(s[x]);
            x++;
          }

          charArray = number.ToString().ToCharArray();
          Array.Reverse(charArray);
          ssb.Append(new string(charArray));
        } else {
          ssb.Append(s[x]);
          x++;
        }
      }

      return ssb.ToString();
    }

    /// <summary>
    /// Several keys share a target: 'B' and 'N' both give آ, and 'b' and 'h' both give ا. Q, R, S
    /// and W map directly to the marks that Arabize uses as lam-alef placeholders.
    /// </summary>
    private static readonly Dictionary<char, char> ArabicMap = new Dictionary<char, char> {
      {' ', ' '},
      {'!', '!'},
      {'"', '"'},
      {'#', '#'},
      {'$', '$'},
      {'%', '%'},
      {'&', '&'},
      {'\'', 'ط'},
      {'(', '('},
      {')', ')'},
      {'*', '*'},
      {'+', '+'},
      {',', 'و'},
      {'-', '-'},
      {'.', 'ز'},
      {'/', 'ظ'},
      {'0', '٠'},
      {'1', '١'},
      {'2', '٢'},
      {'3', '٣'},
      {'4', '٤'},
      {'5', '٥'},
      {'6', '٦'},
      {'7', '٧'},
      {'8', '٨'},
      {'9', '٩'},
      {':', ':'},
      {';', 'ك'},
      {'<', ','},
      {'=', '='},
      {'>', '.'},
      {'?', '?'},
      {'@', '@'},
      {'A', 'ِ'},
      {'B', 'آ'},
      {'C', '{'},
      {'D', '['},
      {'E', 'ُ'},
      {'F', ']'},
      {'G', 'أ'},
      {'H', 'أ'},
      {'I', '÷'},
      {'J', 'ـ'},
      {'K', '،'},
      {'L', '/'},
      {'M', '\''},
      {'N', 'آ'},
      {'O', '×'},
      {'P', '؛'},
      {'Q', 'َ'},
      {'R', 'ٌ'},
      {'S', 'ٍ'},
      {'T', 'إ'},
      {'U', '‵'},
      {'V', '}'},
      {'W', 'ً'},
      {'X', 'ْ'},
      {'Y', 'إ'},
      {'Z', '~'},
      {'[', 'ج'},
      {'\\', '\\'},
      {']', 'د'},
      {'^', '^'},
      {'_', '_'},
      {'`', 'ذ'},
      {'a', 'ش'},
      {'b', 'ا'},
      {'c', 'ؤ'},
      {'d', 'ي'},
      {'e', 'ث'},
      {'f', 'ب'},
      {'g', 'ل'},
      {'h', 'ا'},
      {'i', 'ه'},
      {'j', 'ت'},
      {'k', 'ن'},
      {'l', 'م'},
      {'m', 'ة'},
      {'n', 'ى'},
      {'o', 'خ'},
      {'p', 'ح'},
      {'q', 'ض'},
      {'r', 'ق'},
      {'s', 'س'},
      {'t', 'ف'},
      {'u', 'ع'},
      {'v', 'ر'},
      {'w', 'ص'},
      {'x', 'ء'},
      {'y', 'غ'},
      {'z', 'ئ'},
      {'{', '<'},
      {'|', '|'},
      {'}', '>'},
      {'~', 'ّ'}
    };

    /// <summary>
    /// Characters with no map entry pass through unchanged. A null argument throws when the loop
    /// starts.
    /// </summary>
    public static string AsciiToArabic(string strAscii) {
      StringBuilder sbInput = new StringBuilder();
      foreach (char ch in strAscii) {
        if (ArabicMap.ContainsKey(ch)) {
          // 'N', 'H', 'Y' and 'h' map to the same alef forms as these four keys but get no lam in
          // front.
          switch (ch) {
            case 'B':
            case 'G':
            case 'T':
            case 'b':
              // The lam-alef replacements at the start of Arabize will match this output
              // directly.
              sbInput.Append('ل');
              break;
          }
          // Runs for every mapped character, after the lam when one was added, so 'b' yields the
          // two characters لا.
          sbInput.Append(ArabicMap[ch]);
        } else {
          sbInput.Append(ch);
        }
      }

      return sbInput.ToString();
    }
  }
}

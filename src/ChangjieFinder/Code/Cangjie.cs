/*
 * Looks up and searches Cangjie codes in a Hashtable. The table comes from the constructor, or,
 * when none was given, is built fresh from CangjieData on each call. convertToCangjieCode turns
 * each character of a string into a hex code point through utf16ToCodePoint and reads that key
 * from the table. The two convert…Char methods swap letters and radical characters one character
 * at a time and pass anything unmapped through unchanged. practice and searchCode scan every table
 * entry and return the matching key/value pairs in a new Hashtable. No method writes to data, so
 * one instance can serve many calls.
 */
using System;
using System.Collections;
using System.Text;

namespace ChangjieFinder
{
    public class Cangjie
    {
        /// <summary>
        /// Shared lookup table for convertToCangjieCode, practice and searchCode; keys are looked
        /// up as hex code point strings. When it is null, each of those methods builds a new table
        /// from CangjieData on every call.
        /// </summary>
        private Hashtable data;

        public Cangjie()
        {
        }

        public Cangjie(Hashtable h)
        {
            data = h;
        }

        /// <summary>
        /// The argument is not stored and data stays null, so every lookup falls back to
        /// CangjieData.
        /// </summary>
        public Cangjie(string unicode)
        {

        }
        
        /// <summary>
        /// Expects big-endian UTF-16 bytes for one character: 2 bytes for a BMP character,
        /// otherwise a surrogate pair of 4 bytes. It returns uppercase hex, 4 digits for a BMP
        /// character and 5 for a pair. For example, bytes 4E 2D give "4E2D".
        /// </summary>
        private string utf16ToCodePoint(byte[] source)
        {
            if (source.Length == 2)
            {
                return source[0].ToString("X2") + source[1].ToString("X2");
            }
            else
            {
                // Rebuilds the high and low surrogates as 16-bit values from their big-endian byte
                // pairs.
                ushort high = (ushort)((source[0] << 8) + source[1]);
                ushort low = (ushort)((source[2] << 8) + source[3]);
                // Folds the standard (high-0xD800)*0x400 + (low-0xDC00) + 0x10000 into one
                // constant, since 0x3600000 + 0xDC00 - 0x10000 = 0x35FDC00. For example, D840 DC00
                // gives 0x3610000 + 0xDC00 - 0x35FDC00 = 0x20000, formatted "20000".
                return (((high << 10) + low) - 0x35FDC00).ToString("X5");
            }
        }
        
        /// <summary>
        /// Returns one row per UTF-16 unit of source, with the character in column 0 and its table
        /// value in column 1.
        /// </summary>
        public string[,] convertToCangjieCode(string source)
        {
            Hashtable table = data;
            if (table == null)
                table = new CangjieData().getHash();

            // Rows are sized by UTF-16 units, not characters, so the row after a surrogate pair
            // stays null. For "a𠀀b", rows 0, 1 and 3 are filled and row 2 is left empty.
            string[,] collection = new string[source.Length, 2];
            
            for (int i = 0; i < source.Length; i++)
            {
                // Takes both halves of a surrogate pair together so the full code point can be
                // rebuilt.
                string character = char.IsSurrogatePair(source, i) ? source.Substring(i, 2) : source[i].ToString();
                // Encoding.Unicode writes little-endian bytes, but utf16ToCodePoint reads the high
                // byte first, hence the swap below.
                byte[] utf16str = Encoding.Unicode.GetBytes(character);

                //convert from little endian to big endian
                for (int j = 0; j < utf16str.Length; j += 2)
                {
                    byte temp = utf16str[j];
                    utf16str[j] = utf16str[j + 1];
                    utf16str[j + 1] = temp;
                }
                
                string codePoint = utf16ToCodePoint(utf16str);
                
                // A Hashtable returns null for a missing key, so characters with no entry get a
                // null code.
                collection[i, 1] = (String)table[codePoint];
                collection[i, 0] = character;
                // Skips the low surrogate once a pair has been consumed.
                i += character.Length - 1;
            }
            return collection;
        }

        /// <summary>
        /// Reads the value for the argument from a new CangjieData rather than from data. A null
        /// result becomes an empty string in the conversion.
        /// </summary>
        public string getCangjieCharSequence(string unicode)
        {
            CangjieData cd = new CangjieData();

            return convertEngCharToCangjieChar(cd.getValue(unicode));
        }

        /// <summary>
        /// Maps letters A to Y, by their ASCII codes 65 to 89, to radical characters. For example,
        /// "ab" becomes "日月". Null input returns an empty string.
        /// </summary>
        public string convertEngCharToCangjieChar(string src)
        {
            if (src == null) return "";
            string strRes = "";
            // Upper-casing first lets lowercase codes map too.
            src = src.ToUpper();

            char[] chr = src.ToCharArray();
            for (int i = 0; i < chr.Length; i++)
            {
                switch (Convert.ToInt32(chr[i]))
                {
                    case 65:
                        strRes = strRes + "日";
                        break;
                    case 66:
                        strRes = strRes + "月";
                        break;
                    case 67:
                        strRes = strRes + "金";
                        break;
                    case 68:
                        strRes = strRes + "木";
                        break;
                    case 69:
                        strRes = strRes + "水";
                        break;
                    case 70:
                        strRes = strRes + "火";
                        break;
                    case 71:
                        strRes = strRes + "土";
                        break;
                    case 72:
                        strRes = strRes + "竹";
                        break;
                    case 73:
                        strRes = strRes + "戈";
                        break;
                    case 74:
                        strRes = strRes + "十";
                        break;
                    case 75:
                        strRes = strRes + "大";
                        break;
                    case 76:
                        strRes = strRes + "中";
                        break;
                    case 77:
                        strRes = strRes + "一";
                        break;
                    case 78:
                        strRes = strRes + "弓";
                        break;
                    case 79:
                        strRes = strRes + "人";
                        break;
                    case 80:
                        strRes = strRes + "心";
                        break;
                    case 81:
                        strRes = strRes + "手";
                        break;
                    case 82:
                        strRes = strRes + "口";
                        break;
                    case 83:
                        strRes = strRes + "尸";
                        break;
                    case 84:
                        strRes = strRes + "廿";
                        break;
                    case 85:
                        strRes = strRes + "山";
                        break;
                    case 86:
                        strRes = strRes + "女";
                        break;
                    case 87:
                        strRes = strRes + "田";
                        break;
                    case 88:
                        strRes = strRes + "難";
                        break;
                    case 89:
                        strRes = strRes + "卜";
                        break;
                    // 'Z', digits and any other character are copied unchanged.
                    default:
                        strRes = strRes + chr[i].ToString();
                        break;
                }
            }
            return strRes;
        }

        /// <summary>
        /// Maps each of the listed character codes to a letter and copies everything else
        /// unchanged. Null input returns an empty string.
        /// </summary>
        public string convertCangjieCharToEngChar(string src)
        {
            if (src == null) return "";
            string strRes = "";
            // Upper-casing means letters already in the input come back upper-cased.
            src = src.ToUpper();

            char[] chr = src.ToCharArray();
            for (int i = 0; i < chr.Length; i++)
            {
                switch (Convert.ToInt32(chr[i]))
                {
                    case 26085:
                        strRes = strRes + "A";
                        break;
                    case 26376:
                        strRes = strRes + "B";
                        break;
                    case 37329:
                        strRes = strRes + "C";
                        break;
                    case 26408:
                        strRes = strRes + "D";
                        break;
                    case 27700:
                        strRes = strRes + "E";
                        break;
                    case 28779:
                        strRes = strRes + "F";
                        break;
                    case 22303:
                        strRes = strRes + "G";
                        break;
                    case 31481:
                        strRes = strRes + "H";
                        break;
                    case 25096:
                        strRes = strRes + "I";
                        break;
                    case 21313:
                        strRes = strRes + "J";
                        break;
                    case 22823:
                        strRes = strRes + "K";
                        break;
                    case 20013:
                        strRes = strRes + "L";
                        break;
                    case 19968:
                        strRes = strRes + "M";
                        break;
                    case 24339:
                        strRes = strRes + "N";
                        break;
                    case 20154:
                        strRes = strRes + "O";
                        break;
                    case 24515:
                        strRes = strRes + "P";
                        break;
                    case 25163:
                        strRes = strRes + "Q";
                        break;
                    case 21475:
                        strRes = strRes + "R";
                        break;
                    case 23608:
                        strRes = strRes + "S";
                        break;
                    case 24319:
                        strRes = strRes + "T";
                        break;
                    case 23665:
                        strRes = strRes + "U";
                        break;
                    case 22899:
                        strRes = strRes + "V";
                        break;
                    case 30000:
                        strRes = strRes + "W";
                        break;
                    case 38627:
                        strRes = strRes + "X";
                        break;
                    case 21340:
                        strRes = strRes + "Y";
                        break;
                    default:
                        strRes = strRes + chr[i].ToString();
                        break;
                }
            }
            return strRes;
        }

        /// <summary>
        /// Returns every entry whose value uses only characters that occur in code, ignoring order
        /// and repeats. For example, code "AB" accepts values "BA" and "AAB" but not "AC". An empty
        /// value always qualifies, because 0 equals its length.
        /// </summary>
        public Hashtable practice(string code)
        {
            Hashtable table = data;
            if (table == null)
                table = new CangjieData().getHash();

            Hashtable found = new Hashtable();
            char[] chr = code.ToCharArray();
            char[] tempchr;
            string tempValue = "";
            string tempKey = "";
            int valueDone = 0;

            foreach (DictionaryEntry de in table)
            {
                tempKey = de.Key.ToString();
                tempValue = de.Value.ToString();

                tempchr = tempValue.ToCharArray();

                // Counts the value's characters that appear anywhere in code; the inner break
                // counts each character at most once.
                for (int i = 0; i < tempchr.Length; i++)
                {
                    for (int j = 0; j < chr.Length; j++)
                    {
                        if (chr[j] == tempchr[i]) 
                        {
                            valueDone += 1;
                            break;
                        }
                    }
                }


                if (valueDone == tempchr.Length)
                    found.Add(tempKey, tempValue);

                // Resets the counter so counts do not carry over between entries.
                valueDone = 0;
            }
            return found;
        }

        /// <summary>
        /// Wildcard search over values: '?' matches exactly one character and '*' matches any run,
        /// including none. Each entry is tested independently, and matches are returned keyed as in
        /// the table.
        /// </summary>
        public Hashtable searchCode(string code)
        {
            Hashtable table = data;
            if (table == null)
                table = new CangjieData().getHash();

            Hashtable found = new Hashtable();
            char[] chr = code.ToCharArray();
            char[] tempchr;
            string tempValue = "";
            string tempKey = "";
            string keysWithoutStar = "";
            Boolean OK = false;

            foreach (DictionaryEntry de in table)
            {
                tempKey = de.Key.ToString();
                tempValue = de.Value.ToString();

                tempchr = tempValue.ToCharArray();
                // Every non-'*' pattern character needs at least one value character, so a value
                // shorter than this cannot match. This also keeps every index used below inside
                // the value.
                keysWithoutStar = code.Replace("*", "");

                if (keysWithoutStar.Length > tempValue.Length) continue;

                // With no '*' in the pattern, a match needs equal lengths and a
                // position-by-position comparison in which '?' matches anything.
                if (keysWithoutStar.Length == code.Length)
                {
                    if (keysWithoutStar.Length != tempValue.Length) continue;

                    for (int i = 0; i < chr.Length; i++ )
                    {
                        if (chr[i] == '?')
                        {
                            OK = true;
                        }else if (chr[i] == tempchr[i])
                        {
                            OK = true;
                        }else{
                            OK = false;
                            break;
                        }
                    }

                    // A failed star-free pattern falls through, but the later position loop
                    // repeats the same comparison and rejects it again.
                    if (OK == true)
                    {
                        found.Add(tempKey, tempValue);
                        continue;
                    }
                }


                // The star scan further down finds segments anywhere after a '*', so the end of
                // the value is pinned here. When the pattern ends in '?', only the last non-'?'
                // character after the final '*' is checked, at the same distance from the end of
                // the value.
                if (code.Substring(code.Length - 1, 1) == "?")
                {
                    string[] lastStr;
                    lastStr = code.Split('*');

                    if (lastStr[lastStr.Length - 1].Replace("?", "").Length != 0)
                    {
                        char[] lastChar = lastStr[lastStr.Length - 1].ToCharArray();
                        Boolean lastMismatch = false;
                        for (int i = lastChar.Length - 1; i >= 0; i-- )
                        {
                            if (lastChar[i] != '?')
                            {
                                // For pattern "A*B?", lastChar is "B?", and 'B' must be the
                                // second-to-last character of the value.
                                if (tempchr[tempchr.Length - lastChar.Length + i] != lastChar[i])
                                {
                                    lastMismatch = true;
                                }
                                break;
                            }
                        }
                        if (lastMismatch == true) continue;
                    }
                }else if (code.Substring(code.Length - 1, 1) != "*"){
                    if (code.Substring(code.Length - 1, 1) != tempValue.Substring(tempValue.Length - 1, 1)) continue;
                }


                // Compares the prefix before the first '*' by position. The length check above
                // guarantees tempchr[i] exists.
                for (int i = 0; i < chr.Length; i++)
                {
                    if (chr[i] == '?')
                    {
                        OK = true;
                    }else if (chr[i] == '*'){
                        // A trailing '*' accepts whatever remains after the prefix.
                        if (i == chr.Length - 1)
                        {
                            OK = true;
                            break;
                        }

                        string afterStar = "";
                        // Scanning starts at the star's own index, so the star may match zero
                        // characters.
                        int pointer = i;
                        int stage = 0;

                        for (int j = i + 1; j < chr.Length; j++)
                        {
                            afterStar = afterStar + chr[j].ToString();
                        }

                        // The text after the star is split into segments that must appear in
                        // order. stage counts how many segments have been matched.
                        string[] arrStr = afterStar.Split('*');
                        int charDoneCount = 0;
                        int totalDone = 0;

                        while (tempchr.Length > pointer)
                        {
                            for (int j = stage; j < arrStr.Length; j++ )
                            {
                                char[] charArrStr = arrStr[j].ToCharArray();

                                // A segment longer than the rest of the value cannot fit, so stage
                                // stays short and the entry fails.
                                if (charArrStr.Length > tempchr.Length - pointer) break;

                                int k = 0;
                                while (true)
                                {
                                    // Stops at the end of the value or once the whole segment has
                                    // matched.
                                    if (pointer == tempchr.Length || k == charArrStr.Length) break;

                                    if (charArrStr[k] == '?' || charArrStr[k] == tempchr[pointer])
                                    {
                                        k = k + 1;
                                        charDoneCount = charDoneCount + 1;
                                    }else{
                                        // On a mismatch, steps back to one past where this attempt
                                        // began, because of the increment below, and restarts the
                                        // segment. A mismatch at k = 0 just moves on by one.
                                        pointer = pointer - k;
                                        k = 0;
                                        charDoneCount = 0;
                                    }
                                    pointer = pointer + 1;
                                }

                                totalDone = charDoneCount;
                                charDoneCount = 0;
                                                              
                                // A segment not found before the end of the value fails the whole
                                // entry.
                                if (totalDone != charArrStr.Length)
                                {
                                    totalDone = -1;
                                    break;
                                }

                                stage = j + 1;
                            }
                            pointer = pointer + 1;
                        }
                        

                        // Succeeds only when every segment matched. For "A*BC" against "AXBC", 'B'
                        // is tried at X and fails, then "BC" matches at index 2, giving stage 1
                        // and totalDone 2.
                        if (stage == arrStr.Length && totalDone == arrStr[arrStr.Length - 1].Length)
                        {
                            OK = true;
                        }else{
                            OK = false;
                        }
                        break;
                    }else if (chr[i] == tempchr[i]){
                        OK = true;
                    }else{
                        OK = false;
                        break;
                    }
                }
                if (OK == true)
                {
                    found.Add(tempKey, tempValue);
                }
                // Resets OK so the result for one entry does not carry into the next.
                OK = false;
            }
            return found;
        }
    }
}

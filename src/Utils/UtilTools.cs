global using Utils;
global using GameProg;
global using BloodText = Utils.UtilTools.BloodText;
using System.Collections.Generic;

namespace Utils
{
    public partial class UtilTools
    {
        /// <summary>A digit char to its one-char string.</summary>
        public static Dictionary<char, string> numberStr = new Dictionary<char, string>();
        /// <summary>'0'-'9' to 0-9.</summary>
        public static Dictionary<char, int> charNumber = new Dictionary<char, int>();
        /// <summary>0-9 to '0'-'9'.</summary>
        public static char[] numberChar = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
        /// <summary>A power of ten (a multiple of 3) to its unit suffix: 0 "", 3 K, 6 M, 9 B, 12 T, then AA, AB …</summary>
        public static Dictionary<int, string> num2Unit = new Dictionary<int, string>();
        /// <summary>A unit suffix to its power of ten.</summary>
        public static Dictionary<string, int> unit2Num = new Dictionary<string, int>();

        static UtilTools()
        {
            for (int i = 0; i < 10; i++)
            {
                numberStr[numberChar[i]] = numberChar[i].ToString();
                charNumber[numberChar[i]] = i;
            }
            string[] units = { "", "K", "M", "B", "T" };
            // BigNumber holds at most 128 digits, so the largest unit is 10^126.
            for (int power = 0, i = 0; power <= 126; power += 3, i++)
            {
                int n = i - units.Length;
                string unit = n < 0 ? units[i] : ((char)('A' + n / 26)).ToString() + (char)('A' + n % 26);
                num2Unit[power] = unit;
                unit2Num[unit] = power;
            }
        }
    }
}

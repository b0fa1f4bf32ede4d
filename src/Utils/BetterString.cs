/*
 * Concatenates strings through one StringBuilder that every call shares and reuses, so repeated
 * joins don't allocate a new builder each time.
 */
using System.Text;

namespace Utils
{
    public static class BetterString
    {
        static readonly StringBuilder builder = new StringBuilder();

        /// <summary>Joins the parts into one string.</summary>
        public static string Builder(params string[] parts)
        {
            // Clears text left by the previous call while keeping the buffer's capacity.
            builder.Length = 0;
            foreach (string s in parts) builder.Append(s);
            return builder.ToString();
        }
    }
}

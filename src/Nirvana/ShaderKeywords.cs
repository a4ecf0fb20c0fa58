/*
 * Maps keyword ids to names in a one-slot array: enableRim is id 0, its name is null until set,
 * and any other id throws IndexOutOfRangeException.
 */
namespace Nirvana
{
    public static class ShaderKeywords
    {
        public const int enableRim = 0;

        private static readonly string[] names = new string[1];

        public static void SetKeywordName(int keyword, string name)
        {
            names[keyword] = name;
        }

        public static string GetKeywordName(int keyword)
        {
            return names[keyword];
        }
    }
}

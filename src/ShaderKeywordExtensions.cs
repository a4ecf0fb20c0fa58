/*
 * Maps the enableRim keyword to the name ENABLE_RIM when the game starts.
 */
using UnityEngine;

public static class ShaderKeywordExtensions
{
    [RuntimeInitializeOnLoadMethod]
    public static void Initialize()
    {
        Nirvana.ShaderKeywords.SetKeywordName(Nirvana.ShaderKeywords.enableRim, "ENABLE_RIM");
    }

}

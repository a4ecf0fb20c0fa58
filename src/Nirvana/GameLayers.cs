/*
 * Layer numbers; Walkable is layer 8, whose raycast mask bit is 1 << 8 = 256.
 */
namespace Nirvana
{
    public static class GameLayers
    {
        public const int Walkable = 8;
    }
}

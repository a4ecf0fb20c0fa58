/*
 * Creates one T per type argument on the first read of Instance and returns that one afterwards.
 */
namespace Nirvana
{
    public static class Singleton<T> where T : class, new()
    {
        private static T instance;

        public static T Instance => instance ?? (instance = new T());
    }
}

/*
 * Holds the global quality level, low 0 to high 2, and tells listeners when it changes; the setter
 * takes any int and returns early when the value is unchanged. ListenQualityChanged returns the
 * LinkedListNode that UnlistenQualtiy needs to remove the listener.
 */
using System;
using System.Collections.Generic;

namespace Nirvana
{
    public static class QualityConfig
    {
        public const int low = 0;
        public const int middle = 1;
        public const int high = 2;

        private static readonly LinkedList<Action> listeners = new LinkedList<Action>();
        private static int qualityLevel;

        public static int QualityLevel
        {
            get
            {
                return qualityLevel;
            }
            set
            {
                if (qualityLevel == value)
                {
                    return;
                }
                qualityLevel = value;
                // Iterating a copy lets listeners add or remove listeners while being called; such
                // changes take effect from the next change on.
                foreach (var listener in new List<Action>(listeners))
                {
                    listener();
                }
            }
        }

        public static LinkedListNode<Action> ListenQualityChanged(Action listener)
        {
            return listeners.AddLast(listener);
        }

        public static void UnlistenQualtiy(LinkedListNode<Action> node)
        {
            listeners.Remove(node);
        }
    }
}

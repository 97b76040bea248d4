namespace PlaybackLibrary
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows.Data;

    /// <summary>
    /// helper class for the events and collections that the players hand on
    /// </summary>
    internal static class PlaybackEventHelper
    {
        /// <summary>
        /// Finds the event code that stands for an event of the playback engine.
        /// </summary>
        /// <param name="eventName">the name of the engine's event</param>
        /// <returns>the event code, or <see cref="PlaybackEventCode.Unknown"/></returns>
        public static PlaybackEventCode ToPlaybackEventCode(string eventName)
        {
            // Each enum member is a public static field; the scan is linear on every call, and the
            // first member whose attribute names the event wins.
            foreach (FieldInfo field in typeof(PlaybackEventCode).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attribute = (PTTPlaybackEventAttribute)Attribute.GetCustomAttribute(field, typeof(PTTPlaybackEventAttribute));
                if (attribute != null && attribute.EventName == eventName)
                {
                    // A static field is read with a null target.
                    return (PlaybackEventCode)field.GetValue(null);
                }
            }

            // Reached when no member's attribute carries this event name, or the enum has no
            // attributed members.
            return PlaybackEventCode.Unknown;
        }

        /// <summary>
        /// Creates a new collection view over the given list.
        /// </summary>
        /// <param name="list">the list, which stays the view's source collection</param>
        /// <param name="current">the position of the current item, -1 for none</param>
        /// <returns>the collection view</returns>
        public static ICollectionView GetNewView<T>(this IList<T> list, int current)
        {
            // ListCollectionView takes the non-generic IList, so a list type that does not also
            // implement IList makes this cast throw InvalidCastException.
            var view = new ListCollectionView((IList)list);
            // -1 leaves the view with no current item.
            view.MoveCurrentToPosition(current);
            return view;
        }
    }
}

/*
 * Tags a persisted screen as User, value 0, or System, value 1.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    public enum PersistenceScreenType
    {
        User,

        System,
    }
}

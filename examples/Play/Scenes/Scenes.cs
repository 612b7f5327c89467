/*
 * Maps each scene name to the method that builds it. The static constructor runs after the table
 * is filled, so AddTestStages adds to the same dictionary, and its indexer replaces any entry with
 * a clashing name.
 */
using System;
using System.Collections.Generic;

namespace Play
{
    /// <summary>The game's scenes, built in code since no scene file exists: name → builder.</summary>
    public static partial class Scenes
    {
        public static readonly Dictionary<string, Action> All = new Dictionary<string, Action>
        {
            { Game.FirstScene, Init },
            { "Resident", Resident },
            { "Transition", Transition },
            { "UI_Main", UI_Main },
            { "UI_GameOver", UI_GameOver },
            { "UI_Configuration", UI_Configuration },
            { "Title", Title },
            { "Forest1", Forest1 },
            { "Forest2", Forest2 },
        };

        static Scenes()
        {
            AddTestStages();
        }
    }
}

namespace AssemblyCSharp
{
    public static class Constances
    {
        public static class UserPrefabs
        {
            /// <summary>
            /// The PlayerPrefs key under which the player's profile is saved as JSON.
            /// </summary>
            public const string Player = "Player";
        }

        public static class Settings
        {
            /// <summary>
            /// The daily bonus streak stops growing after this many days.
            /// </summary>
            public const int MaxPlayDayCount = 5;
        }
    }
}

/*
 * Plain serializable record of one player's settings, coin and distance statistics, mission lists
 * and play-day count, with no behavior of its own.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
    /// <summary>
    /// The attribute lets these public fields be serialized; renaming one can stop previously saved
    /// data from loading into it.
    /// </summary>
    [Serializable]
    public class Player
    {
        public string Name;
        public string Language;
        public string Rocket;
        public string RocketCapsule;
        public string PlayedMissions;
        public bool Music;
        public bool Effect;
        public bool Tutorial;

        public int Level;

        public int TotalCoin;
        public int LifeTotalCoin;
        public int LifeSpendedTotalCoin;

        public int MaxDistance;
        public int MinDistance;
        public int TotalDistance;
        public int ExplosionCount;
        public int TotalLaunchCount;
        public List<Mission> MoonMissions;
        public List<Mission> MarsMissions;

        /// <summary>
        /// The date is kept as a string, so its format depends on the code that writes it.
        /// </summary>
        public string PlayDate;
        public int PlayDayCount;
    }
}

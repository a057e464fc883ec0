/*
 * Serializable mission record holding identity, name, coin amounts, status and a player-seen flag.
 */
using System;

namespace AssemblyCSharp
{
	[Serializable]
	public class Mission
	{
		public int Id;
		public string Name;
		public int CoinValue;
		public int BonusCoinValue;
		public MissionStatus Status;
		public int SkipCoinValue;
		public bool IsPlayerSeen;
	}
}

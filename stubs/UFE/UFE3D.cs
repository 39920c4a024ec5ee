// Stands in for the fighting-engine asset's data (namespace UFE3D), written for this project from
// how its scripts read it: the global config with the fighters and the two current fighters.
using System;
using System.Collections.Generic;

namespace UFE3D
{
	[Serializable]
	public class GlobalInfo
	{
		public List<CharacterInfo> characters = new List<CharacterInfo>();
		public CharacterInfo player1Character;
		public CharacterInfo player2Character;
		public bool music = true;
		public bool soundfx = true;
	}

	[Serializable]
	public class CharacterInfo
	{
		public string characterName;
		public float maxGaugePoints = 1000;
		public float currentGaugePoints;
	}
}

/*
 * Keeps one persistent level-selection object that holds the current map, country and team picks
 * in memory and stores progress in PlayerPrefs. Map and country unlocks and the chosen team are
 * saved at once, and stored star counts only rise. Reset and unlock-all walk the six continent
 * lists from teamsForContinent to reach every per-map and per-team key.
 */
using UnityEngine;


public class LevelSelectionManager : MonoBehaviour 
{
	[HideInInspector] public int selectedMapNumber ;
	[HideInInspector] public int selectedCountryNumber ;
	[HideInInspector] public string selectedOponentCountry = "" ;
	[HideInInspector] public string selectedOwnCountry = "" ;
	[HideInInspector] public int totalNumberOfMaps=5;

	private static LevelSelectionManager mInstance = null;

	public static LevelSelectionManager instance
	{
		get
		{
			return mInstance;
		}
	}
	
	public void Awake()
	{
		// The first instance survives scene loads; any later copy destroys itself, so instance
		// keeps pointing at the first one.
		if (mInstance == null)
		{
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	void Start () {
		// Gets the saved team, or an empty string if none was stored.
		selectedOwnCountry = selectedOwnTeam ();
	}
	/// <summary>
	/// Continents 0 to 5 map to fixed team code lists; any other value returns two empty strings.
	/// </summary>
	public string[] teamsForContinent(int continent)
	{
		switch (continent) {
		case 0: {
				string[] teamsOne = { "USA", "MEX" };
				return teamsOne;
			}
		case 1: {
				string[] teamsTwo = { "HON", "CRC", "COL", "ECU", "BRA", "CHI", "URU", "ARG" };
				return teamsTwo;
			}
		case 2: {
				string[] teamsThree = { "ALG", "GHA", "NGA", "CIV", "CMR" };
				return teamsThree;
			}
		case 3: {
				string[] teamsFour = { "AUS" };
				return teamsFour;
			}
		case 4: {
				string[] teamsFive = { "IRN", "JPN", "KOR" };
				return teamsFive;
			}
		case 5: {
				string[] teamsSix = { "RUS", "ENG", "NED", "GER", "BEL", "FRA", "SUI", "CRO", "BIH", "ESP", "POR", "ITA", "GRE" };
				return teamsSix;
			}
		default: {
				string[] errorValue = { "", "" };
				return errorValue;
			}
		}
	}
	//  returns value of selected Team that player chose
	public string selectedOwnTeam()
	{
		return PlayerPrefs.GetString("SELECTED_OWN_TEAM","");
	}
	//  set selected Team
	public void setSelectedOwnTeam(string teamName)
	{
		PlayerPrefs.SetString("SELECTED_OWN_TEAM", teamName);
		PlayerPrefs.Save();
	}

    //  returns value of unlocked Map
	public int highestUnlockedMap()
	{
		return PlayerPrefs.GetInt ("HIGHEST_UNLOCKED_MAP",0);
	}
    //  set unlocked Map
	public void setHighestUnlockedMap(int mapNumber)
	{
		PlayerPrefs.SetInt("HIGHEST_UNLOCKED_MAP", mapNumber);
		PlayerPrefs.Save();
	}
	//  returns value of unlocked country for this map
	public int highestUnlockedCountryForMap(int mapNumber)
	{
		// Each map has its own key, e.g. map 2 reads HIGHEST_UNLOCKED_COUNTRY_FOR_MAP_2; a map
		// never set gives 0.
		return PlayerPrefs.GetInt ("HIGHEST_UNLOCKED_COUNTRY_FOR_MAP_" + mapNumber, 0);
	}
	//  set  unlocked country for this map
	public void setHighestUnlockedCountryForMap(int mapNumber, int countryNumber)
	{
		PlayerPrefs.SetInt ("HIGHEST_UNLOCKED_COUNTRY_FOR_MAP_" + mapNumber, countryNumber);
		PlayerPrefs.Save();
	}
    //  returns stars for team that player playing
	public int getStarsForCountry(string countryName)
	{
		return PlayerPrefs.GetInt ("STARS_" + countryName, 0);
	}
    //  set the stars for team that player win
	public void setStarsForCountry(string countryName, int stars)
	{
		// Writes only a higher count, so setting 2 after a stored 3 leaves 3.
		if (stars > getStarsForCountry (countryName)) {
			PlayerPrefs.SetInt ("STARS_" + countryName, stars);
		}
	}
    // reset all map data 
	public void resetLevelData()
	{
		// Clears the picks on the singleton, then deletes the map and team keys and, for
		// continents 0 to 5, each per-map country key and every listed team's star key.
		instance.selectedOwnCountry = "";
		instance.selectedOponentCountry = "";
		PlayerPrefs.DeleteKey ("HIGHEST_UNLOCKED_MAP");
		PlayerPrefs.DeleteKey ("SELECTED_OWN_TEAM");
		for (int i = 0; i < 6; i++) {
			PlayerPrefs.DeleteKey ("HIGHEST_UNLOCKED_COUNTRY_FOR_MAP_" + i);
			string[] teams = teamsForContinent (i);
			for(int j = 0; j<teams.Length;j++)
			{
				PlayerPrefs.DeleteKey ("STARS_" + teams[j]);
			}
		}
	}
	
     //debug only
	public void unlockAllItems()
	{
		// Sets the highest unlocked map to 5.
		setHighestUnlockedMap (5);
		for (int i = 0; i < 6; i++) {
			string[] teams = teamsForContinent (i);
			// The last index of each continent's list is used, e.g. continent 1 with eight teams
			// is set to 7.
			setHighestUnlockedCountryForMap(i,teams.Length-1);
			for(int j = 0; j<teams.Length;j++)
			{
				setStarsForCountry(teams[j],3);
			}
		}
	}
}

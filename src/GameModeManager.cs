/*
 * Holds game-wide static state: the current mode, tournament progress and the list of opponent
 * teams. Helpers turn a round index into a title and a random skill percentage, and fill the
 * opponent list. A tournament is reset by clearing that list and the match counter.
 */
using UnityEngine;
using System.Collections;

public class GameModeManager : MonoBehaviour {

	public enum GameMode{
		QUICK_MATCH,TOURNAMENT, WORLDCUP, LEAGUE, SUDDEN_DEATH, QUARTERFINAL, WCKNOCKOUTS , MAP
	}
	
	public static GameMode mode;

	public static int tournamentMatchNumber = 0 ;
	public static int tournamentTotalMatches = 4 ;
	
	
	public static ArrayList tornamentPlayingTeams = new ArrayList ();

 
	/// <summary>
	/// matchNumber indexes the four rounds, 0 to 3.
	/// </summary>
	public static string tournamentMatchTitle(int matchNumber){
		string[] rounds = {"Qualifying", "First Round", "Semi Final", "Final" } ;
		return rounds[matchNumber];
	}
	
	public static string tournamentTeamsSkillLevelPercentage(int matchNumber){
		int min, max ;
		int[] skillMin = { 60 , 70 , 80 ,90  } ;
		
		min = skillMin [matchNumber];
		max= min + 9 ;
		// Unity's integer Random.Range excludes max, so round 2 gives min 80, max 89 and a value
		// from 80 to 88.
		int percent = Random.Range (min, max);
		return "" + percent + "%";
	}
	
	
	
	
	/// <summary>
	/// Draws from the first nine teams and recurses on every draw, adding a team only if it is new
	/// and isn't team1, until the list holds tournamentTotalMatches entries.
	/// </summary>
	public static void tournamentRandomTeamSelection(){
		if (tornamentPlayingTeams == null) {
			tornamentPlayingTeams = new ArrayList();
		}
		string[] teamArray = ControllerScript.getArrayOfTeams ();
		int teamsRange = 9 ;
		int randomIndex = UnityEngine.Random.Range (0, teamsRange) ;
		string randomTeam = teamArray [randomIndex];
		
		if (!tornamentPlayingTeams.Contains (randomTeam) && !randomTeam.Equals(ControllerScript.team1) ) {
			tornamentPlayingTeams.Add (randomTeam);
			Debug.Log (ControllerScript.team1+" VS "+ randomTeam); 
			if(tornamentPlayingTeams.Count < tournamentTotalMatches){
				tournamentRandomTeamSelection ();
			}
		} else {
			tournamentRandomTeamSelection ();
			
		}
	}
	public static void tournamentQuitAndResetStaticVariables(){
		tornamentPlayingTeams.Clear ();
		tournamentMatchNumber = 0 ;
	}
	
}

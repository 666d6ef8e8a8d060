/*
 * The indexer ranks a team against the others by their score sums. In Survival, Update counts
 * living and dead teams and disables the component once the end condition holds. OnDisable then
 * sends Win or Lose for each team.
 */
using UnityEngine;

public class GameRuleController : MonoBehaviour {

public Team[] teams;
public Match match;
public Priority priority;

/// <summary>
/// With sums 3, 5 and 8 under Win, the team with 8 scores 2; under Lose, the team with 3 scores 2.
/// </summary>
public int this[Team team]{
	get{
		int score = 0;
		foreach(Team t in teams){
			switch(priority){
			case(Priority.Win):
				if(t.sum < team.sum){
					score ++;
				}
				break;
			case(Priority.Lose):
				if(team.sum < t.sum){
					score ++;
				}
				break;
			}
		}
		
		return score;
	}
}

void Update(){
	switch(match){
	case(Match.Survival):
		int liveCount,deadCount;
		liveCount = 0;
		deadCount = 0;
		foreach(Team team in teams){
			if(team.live){
				liveCount ++;
			}else{
				deadCount ++;
			}
		}

		switch(priority){
		case(Priority.Win):
			// Win ends once a team is out while at least one still lives.
			if(0 < liveCount && 0 < deadCount){
				enabled = false;
			}
			break;
		case(Priority.Lose):
			// Lose ends once at most one team lives and at least one is out.
			if(liveCount <= 1 && 0 < deadCount){
				enabled = false;
			}
			break;
		}
		break;
	}
}

/// <summary>
/// Also runs whenever the component is disabled or destroyed by any other means.
/// </summary>
void OnDisable(){
	foreach(Team team in teams){
		if(team.live){
			SendMessage("Win",team,SendMessageOptions.DontRequireReceiver);
		}else{
			SendMessage("Lose",team,SendMessageOptions.DontRequireReceiver);
		}
	}
}
}

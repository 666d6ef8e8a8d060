/*
 * Keeps a descending top list in PlayerPrefs and returns the new score's rank, or MAX_RANKINGS if
 * it did not place.
 */
using UnityEngine;

public class RankingManager {
private RankingManager(){}

public static string format = "Player{0:0}";
public static int MAX_RANKINGS = 10;

public static int AddScore(float score){
	int me = MAX_RANKINGS;
	float num = score;
	bool meFlag = true;
	
	for(int i=0;i<MAX_RANKINGS;i++){
		float on = PlayerPrefs.GetFloat(string.Format(format,i));
		// With stored 9, 5 and 2, adding 6 writes 6 to slot 1 and then carries 5 and 2 down;
		// missing keys read 0.
		if(on < num){
			PlayerPrefs.SetFloat(string.Format(format,i),num);
			num = on;
			if(meFlag){
				meFlag = false;
				me = i;
			}
		}
	}
	
	return me;
}
public static float GetScore(int i){
	return PlayerPrefs.GetFloat(string.Format(format,i));
}
}

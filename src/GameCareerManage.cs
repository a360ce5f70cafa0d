/*
 * Private helpers that mark a level as passed and record its stars through GameCareer, storing the
 * pass flag as 1 or 0.
 */
using UnityEngine;

public class GameCareerManage {

	
	GameCareer Career(string scenseName){
		return new GameCareer(scenseName);
	}
	
	void pass(string scenseName,int starcount){
		GameCareer gc = new GameCareer(scenseName);
		gc.isPass = changeBoolToInt(true);
		gc.starCount = starcount;
	}
	
	bool changeIntToBool(int n){
		if(n==1){
			return true;
		}
		return false;
	}
	
	int changeBoolToInt(bool b){
		if(b){
			return 1;
		}
		return 0;
	}
}

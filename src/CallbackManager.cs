/*
 * Passes each answer of the service to the RankingManager found in the scene. A ranking load goes
 * to S_QueryScoresByScope, a score query to S_LoadProfile, profiles to ShowRanking and image URLs
 * to ShowuserImg. Nothing is kept between answers.
 */
using UnityEngine;
using System.Collections.Generic;

// Hands each answer of the HSP service to the live RankingManager, which asked for it.
public static class CallbackManager {
	public class LoadRankingCB : HSPRanking.HSPLoadRankingCB {
		public void OnLoadRanking (HSPRanking _ranking) {
			Receiver().S_QueryScoresByScope(_ranking);
		}
	}
	
	public class QueryScoresByScopeCB : HSPRanking.HSPQueryScoresByScopeCB {
		public void OnQueryScoresByScope (HSPScore _myScore, List<HSPScore> _scores) {
			Receiver().S_LoadProfile(_myScore, _scores);
		}
	}
	
	public class LoadProfilesCB : HSPProfile.HSPLoadProfilesCB {
		public void OnLoadProfiles (List<HSPProfile> _profiles) {
			Receiver().ShowRanking(_profiles);
		}
	}
	
	public class RequestProileImageUrlsCB : HSPProfile.HSPRequestProileImageUrlsCB {
		public void OnRequestProfileImageUrls (List<string> _urls) {
			Receiver().ShowuserImg(_urls);
		}
	}
	
	/// <summary>
	/// The first RankingManager on an active object, looked up again for each answer; with none
	/// this is null and the callback throws.
	/// </summary>
	private static RankingManager Receiver () {
		return (RankingManager)Object.FindObjectOfType(typeof(RankingManager));
	}
}

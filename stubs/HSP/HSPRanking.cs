// Stand-in for the HSP SDK's ranking client, with only what the scripts call. Scores are kept by
// ranking number, one all-time best a member; answers come at the next frame, as from a server.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HSPRanking {
	public enum HSPRankingPeriod { ALL_TIME }
	public enum HSPRankingScope { GLOBAL, NATIONALITY }

	public interface HSPLoadRankingCB {
		void OnLoadRanking (HSPRanking _ranking);
	}

	public interface HSPQueryScoresByScopeCB {
		void OnQueryScoresByScope (HSPScore _myScore, List<HSPScore> _scores);
	}

	// The scripts report without one.
	public interface HSPReportRankingScoreCB {
	}

	private readonly int rankingNo;

	private HSPRanking (int _rankingNo) {
		rankingNo = _rankingNo;
	}

	public static void LoadRanking (int _gameNo, int _rankingNo, HSPLoadRankingCB _cb) {
		HSPRanking ranking = new HSPRanking(_rankingNo);
		Engine.Post(() => _cb.OnLoadRanking(ranking));
	}

	public static void ReportRankingScore (long _score, int _rankingNo, string _extraData, HSPReportRankingScoreCB _cb) {
		var key = (_rankingNo, HSPService.signedIn);
		if (!HSPService.scores.TryGetValue(key, out long best) || _score > best) HSPService.scores[key] = _score;
	}

	// The signed-in member's score, graded by rank in the scope (0 when none), and the scores high
	// to low from the 1-based _index for _count entries. GLOBAL is every member, NATIONALITY those
	// of the signed-in member's nationality.
	public void QueryScoresByScope (HSPRankingScope _scope, HSPRankingPeriod _period, int _index, int _count, HSPQueryScoresByScopeCB _cb) {
		string nationality = HSPService.members[HSPService.signedIn].nationality;
		List<HSPScore> ranked = HSPService.scores
			.Where(s => s.Key.rankingNo == rankingNo && (_scope == HSPRankingScope.GLOBAL || HSPService.members[s.Key.memberNo].nationality == nationality))
			.OrderByDescending(s => s.Value).ThenBy(s => s.Key.memberNo)
			.Select((s, i) => new HSPScore(s.Key.memberNo, s.Value, i + 1)).ToList();
		HSPScore mine = ranked.Find(s => s.GetMemberNo() == HSPService.signedIn) ?? new HSPScore(HSPService.signedIn, 0, 0);
		List<HSPScore> page = ranked.Skip(_index - 1).Take(_count).ToList();
		Engine.Post(() => _cb.OnQueryScoresByScope(mine, page));
	}
}

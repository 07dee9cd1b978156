// Stand-in for the HSP SDK's score entry, with only what the scripts call.
public class HSPScore {
	private readonly long memberNo;
	private readonly long score;
	private readonly int grade;

	internal HSPScore (long _memberNo, long _score, int _grade) {
		memberNo = _memberNo;
		score = _score;
		grade = _grade;
	}

	public long GetMemberNo () {
		return memberNo;
	}

	public long GetScore () {
		return score;
	}

	public int GetGrade () {
		return grade;
	}
}

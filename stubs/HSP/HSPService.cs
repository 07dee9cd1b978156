// Stand-in for the HSP ranking/profile server, kept in memory: its members, their best scores and
// the member signed in on this device. These calls are the server's side, made only by the example
// and the tests; the scripts reach it through HSPRanking and HSPProfile.
using System.Collections.Generic;

public static class HSPService {
	internal static readonly Dictionary<long, HSPProfile> members = new Dictionary<long, HSPProfile>();
	internal static readonly Dictionary<(int rankingNo, long memberNo), long> scores = new Dictionary<(int rankingNo, long memberNo), long>();
	internal static long signedIn;

	public static void AddMember (long _memberNo, string _nickname, string _nationality, string _imageUrl) {
		members[_memberNo] = new HSPProfile(_nickname, _nationality, _imageUrl);
	}

	public static void SignIn (long _memberNo) {
		signedIn = _memberNo;
	}

	public static void Reset () {
		members.Clear();
		scores.Clear();
		signedIn = 0;
	}
}

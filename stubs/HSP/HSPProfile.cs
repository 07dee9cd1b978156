// Stand-in for the HSP SDK's member profile client, with only what the scripts call. Answers come
// at the next frame, in the order of the member numbers asked.
using System.Collections.Generic;
using UnityEngine;

public class HSPProfile {
	public interface HSPLoadProfilesCB {
		void OnLoadProfiles (List<HSPProfile> _profiles);
	}

	// "Proile" is the SDK's spelling, as the scripts call it.
	public interface HSPRequestProileImageUrlsCB {
		void OnRequestProfileImageUrls (List<string> _urls);
	}

	private readonly string nickname;
	internal readonly string nationality;
	internal readonly string imageUrl;

	internal HSPProfile (string _nickname, string _nationality, string _imageUrl) {
		nickname = _nickname;
		nationality = _nationality;
		imageUrl = _imageUrl;
	}

	public string GetNickname () {
		return nickname;
	}

	public static void LoadProfiles (List<long> _memberNos, HSPLoadProfilesCB _cb) {
		List<HSPProfile> profiles = _memberNos.ConvertAll(no => HSPService.members[no]);
		Engine.Post(() => _cb.OnLoadProfiles(profiles));
	}

	public static void RequestProfileImageUrls (List<long> _memberNos, bool _flag, HSPRequestProileImageUrlsCB _cb) {
		List<string> urls = _memberNos.ConvertAll(no => HSPService.members[no].imageUrl);
		Engine.Post(() => _cb.OnRequestProfileImageUrls(urls));
	}
}

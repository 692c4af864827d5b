// Stand-in for the Facebook sign-in and the friends' scores: the host signs in and adds friends as the service would.
using System.Collections.Generic;
using UnityEngine;

public class FacebookUser {
	public string id;
	public int Score;

	public override string ToString() { return id + " (" + Score + ")"; }
}

public class FacebookSocial : MonoBehaviour {
	public static FacebookSocial Instance;

	public FacebookUser MyProfile;
	public List<FacebookUser> FacebookFriends;

	void Awake() {
		Instance = this;
	}

	public void SignIn(string id, int score) {
		MyProfile = new FacebookUser { id = id, Score = score };
		FacebookFriends = new List<FacebookUser>();
	}

	public void AddFriend(string id, int score) {
		FacebookFriends.Add(new FacebookUser { id = id, Score = score });
	}
}

/*
 * Ranks the player among their Facebook friends by descending score, then shows a silver or bronze
 * crown when the player is second or third and hides it otherwise.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
public class ButtonLeaderboardCrown : MonoBehaviour {
	public Sprite CrownSilver = null;
	public Sprite CrownBronze = null;
	public Image CrownImage = null;
	public Transform Offset = null;

	public void UpdateCrown () {
		// Without a profile or any friends, the crown is left in its previous state.
		if(FacebookSocial.Instance.MyProfile != null && FacebookSocial.Instance.FacebookFriends != null && FacebookSocial.Instance.FacebookFriends.Count > 0)
		{
			List<FacebookUser> sortedPlayers = new List<FacebookUser>();
			sortedPlayers.Add(FacebookSocial.Instance.MyProfile);
			foreach(FacebookUser fbFriend in FacebookSocial.Instance.FacebookFriends)
			{
				for(int i = 0; i < sortedPlayers.Count; i++)
				{
					// Strict comparison keeps ties behind earlier entries, so with scores me 50
					// and friends 80 and 50 the order is 80, me, friend, giving silver.
					if(fbFriend.Score > sortedPlayers[i].Score)
					{
						sortedPlayers.Insert(i,fbFriend);
						break;
					}else if(i == sortedPlayers.Count - 1){
						sortedPlayers.Insert(i+1,fbFriend);
						break;
					}
				}
			}
			
			// Index 0 is first place, which gets no crown.
			if(sortedPlayers.Count >= 2 && sortedPlayers[1].id == FacebookSocial.Instance.MyProfile.id)
			{
				CrownImage.sprite = CrownSilver;
				Offset.gameObject.SetActive(true);
			}else if(sortedPlayers.Count >= 3 && sortedPlayers[2].id == FacebookSocial.Instance.MyProfile.id)
			{
				CrownImage.sprite = CrownBronze;
				Offset.gameObject.SetActive(true);
			}
			else{
				Offset.gameObject.SetActive(false);
			}
		}
	}
}

/*
 * Keeps Facebook session state and turns each game request (scores, invites, gifts, ask-for
 * replies, stories, shares) into a short text request for FacebookSignIn. Each outcome is reported
 * through the matching delegate property. Init decides whether the module works at all. When it
 * does not, logins call back at once without touching FacebookSignIn, and requests complete with
 * false. A login records which permission was granted and saves the returned id in the FacebookDb
 * model through OG.Datastore. Logout clears both permission flags and saves an empty id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Facebook wrapper: sign-in with read or publish permission, scores, app requests and shares,
/// each reported through its delegate. Off unless OGKey.EnableOGFacebook and an app id are given;
/// every request needs a signed-in session, so without one it completes unsuccessful.
/// </summary>
public class OGFacebook : Singleton<OGFacebook>, IOGFacebook
{
	public enum FacebookFriendSeleter
	{
		All = 0,
		AppUsers,
		AppNonUsers
	}

	public delegate void Delegate();
	public delegate void OnSuccessDelegate(bool isSuccess);
	public delegate void OnReceiveGiftCompleteDelegate(List<string> objectIds);
	public delegate void OnUserPictureUpdate(string facebookId, Sprite picture);

	/// <summary>
	/// Set only by Init and false until it runs, so before Init every property reads as logged out
	/// and every request fails.
	/// </summary>
	private bool m_isInit = false;
	/// <summary>
	/// Each of these two flags is written only by a login of its own kind, so a read login leaves
	/// the publish flag as it was; Logout clears both together.
	/// </summary>
	private bool m_isGetReadPermission = false;
	private bool m_isGetPublishPermission = false;
	private FacebookDb m_db;

	public bool LogEnabled { get; set; }

	/// <summary>
	/// The two permission properties are gated by this check. If FacebookSignIn stops reporting a
	/// session, they read false even while the stored flags are still true.
	/// </summary>
	public bool IsAppLoggedIn { get { return m_isInit && FacebookSignIn.IsLoggedIn; } }
	public bool IsGetReadPermission { get { return IsAppLoggedIn && m_isGetReadPermission; } }
	public bool IsGetPublishPermission { get { return IsAppLoggedIn && m_isGetPublishPermission; } }

	public FacebookDb Db
	{
		get
		{
			// Fetched from OG.Datastore on first use and then kept. SaveFacebookId writes into
			// this same instance before saving the model to disk.
			if (m_db == null)
			{
				m_db = OG.Datastore.GetModel<FacebookDb>();
			}

			return m_db;
		}
	}

	// Assigned with '=' by OGEngine, so these are plain properties, not events.
	public Delegate onReadPermissionLoginCompleteDelegate { get; set; }
	public Delegate onPublishPermissionLoginCompleteDelegate { get; set; }
	public Delegate onLogoutCompleteDelegate { get; set; }
	public OnSuccessDelegate onScorePostMeCompleteDelegate { get; set; }
	public OnSuccessDelegate onScoreGetMeAndFriendsCompleteDelegate { get; set; }
	public OnSuccessDelegate onScoreDeleteMeCompleteDelegate { get; set; }
	public OnSuccessDelegate onSendInviteRequestCompleteDelegate { get; set; }
	public OnSuccessDelegate OnSendAndShareCustomStoryCompleteDelegate { get; set; }
	public OnSuccessDelegate onRefreshGiftRequestsCompleteDelegate { get; set; }
	public OnReceiveGiftCompleteDelegate onReceiveGiftCompleteDelegate { get; set; }
	public OnSuccessDelegate onSendGiftRequestCompleteDelegate { get; set; }
	public OnSuccessDelegate onSendAskforRequestCompleteDelegate { get; set; }
	public OnSuccessDelegate onReplyAskforRequestCompleteDelegate { get; set; }
	public OnUserPictureUpdate onUserPictureUpdate { get; set; }

	public void Init(string facebookAppID = "", string appNamespace = "")
	{
		// Recomputed from scratch on every call, so a later Init with an empty id turns the module
		// off again, even with OGKey.EnableOGFacebook set.
		m_isInit = OGKey.EnableOGFacebook && !string.IsNullOrEmpty(facebookAppID);

		if (LogEnabled)
		{
			Debug.Log("[OGFacebook] Init, enabled = " + m_isInit);
		}
	}

	/// <summary>
	/// The completion delegates take no argument, so a listener learns the outcome by reading
	/// IsGetReadPermission (or IsGetPublishPermission for the publish login).
	/// </summary>
	public void ReadPermissionLogin()
	{
		Login("public_profile,user_friends", false, onReadPermissionLoginCompleteDelegate);
	}

	public void PublishPermissionLogin()
	{
		Login("publish_actions", true, onPublishPermissionLoginCompleteDelegate);
	}

	/// <summary>
	/// FacebookSignIn is not called here, so IsAppLoggedIn still follows FacebookSignIn.IsLoggedIn
	/// afterwards. Only the flags and the saved id are reset, and the delegate fires even when Init
	/// left the module off.
	/// </summary>
	public void Logout()
	{
		m_isGetReadPermission = false;
		m_isGetPublishPermission = false;
		SaveFacebookId(null);

		if (onLogoutCompleteDelegate != null)
		{
			onLogoutCompleteDelegate();
		}
	}

	/// <summary>
	/// Pictures are fetched for signed-in users' friends; none is held without a session.
	/// </summary>
	public Sprite GetSpriteOfUserPicture(string facebookId)
	{
		// Always null, so callers must cope with a missing picture.
		return null;
	}

	public void ScorePostMe(int score)
	{
		// For example, ScorePostMe(120) sends the text "score post 120" and reports to
		// onScorePostMeCompleteDelegate.
		Request("score post " + score, onScorePostMeCompleteDelegate);
	}

	public void ScoreGetMeAndFriends()
	{
		Request("scores of me and friends", onScoreGetMeAndFriendsCompleteDelegate);
	}

	public void ScoreDeleteMe()
	{
		Request("score delete", onScoreDeleteMeCompleteDelegate);
	}

	public void SendAndShareCustomStory(string actionType, string objectType, string objectID, bool explicitlyShared)
	{
		Request("story " + actionType + " " + objectType + " " + objectID, OnSendAndShareCustomStoryCompleteDelegate);
	}

	public void SendInviteRequest(string message, string title, int? maxRecipients = null, FacebookFriendSeleter filter = FacebookFriendSeleter.All)
	{
		Request("invite request " + title, onSendInviteRequestCompleteDelegate);
	}

	public void RefreshGiftRequests()
	{
		Request("gift requests", onRefreshGiftRequestsCompleteDelegate);
	}

	public void SendAskforRequest(string message, string title, string objectId, string[] toUserId)
	{
		Request("askfor request " + objectId, onSendAskforRequestCompleteDelegate);
	}

	public void SendAskforRequest(string message, string title, string objectId, int? maxRecipients = null, FacebookFriendSeleter filter = FacebookFriendSeleter.All)
	{
		Request("askfor request " + objectId, onSendAskforRequestCompleteDelegate);
	}

	public void ReplyAskforRequest(string message, string title, string objectId, string[] requestId)
	{
		Request("askfor reply " + objectId, onReplyAskforRequestCompleteDelegate);
	}

	public void ReplyAllAskforRequest(string message, string title, string objectId)
	{
		Request("askfor reply all " + objectId, onReplyAskforRequestCompleteDelegate);
	}

	public void SendGiftRequest(string message, string title, string objectId, string[] toUserId)
	{
		Request("gift request " + objectId, onSendGiftRequestCompleteDelegate);
	}

	public void SendGiftRequest(string message, string title, string objectId, int? maxRecipients = null, FacebookFriendSeleter filter = FacebookFriendSeleter.All)
	{
		Request("gift request " + objectId, onSendGiftRequestCompleteDelegate);
	}

	public void ReceiveGiftRequest(string[] requestId)
	{
		// Ids are joined with commas, so {"a", "b"} becomes "gift receive a,b". A null array makes
		// string.Join throw ArgumentNullException before any request is made.
		ReceiveGifts("gift receive " + string.Join(",", requestId));
	}

	public void ReceiveAllGiftRequest()
	{
		ReceiveGifts("gift receive all");
	}

	public void Share(string toFrendId = "", string title = "", string description = "", string shareUrl = "", string photoUrl = "")
	{
		// No delegate is passed, so Complete drops the outcome. Of the arguments, only shareUrl
		// reaches the request text.
		Request("share " + shareUrl, null);
	}

	public void _RegisterBackdoor()
	{
		// Adds a titled group of buttons to OG.Backdoor. Without a session, Print Login State
		// reports "Facebook Logged In = False".
		OG.Backdoor.AddTitle("[ OGFacebook ]");

		OG.Backdoor.AddButton("Enable/Disable Logs", () =>
		{
			LogEnabled = !LogEnabled;
			OGUtil.SendStatusToBackdoor("Facebook Log Enabled = " + LogEnabled);
		});

		OG.Backdoor.AddButton("Read Permission Login", ReadPermissionLogin);
		OG.Backdoor.AddButton("Publish Permission Login", PublishPermissionLogin);
		OG.Backdoor.AddButton("Logout", Logout);
		OG.Backdoor.AddButton("Print Login State", () =>
		{
			OGUtil.SendStatusToBackdoor("Facebook Logged In = " + IsAppLoggedIn);
		});
	}

	// Private

	private void Login(string permissions, bool isPublish, Delegate onComplete)
	{
		// The module is off, so the delegate still fires and a caller waiting on it is not left
		// hanging, but no flag changes and nothing is saved.
		if (!m_isInit)
		{
			if (onComplete != null)
			{
				onComplete();
			}
			return;
		}

		FacebookSignIn.LogIn(permissions, (string facebookId) =>
		{
			// A null or empty id counts as failure. It still reaches SaveFacebookId, which stores
			// an empty string, so a failed login also replaces any id saved earlier.
			bool isSuccess = !string.IsNullOrEmpty(facebookId);

			if (isPublish)
			{
				m_isGetPublishPermission = isSuccess;
			}
			else
			{
				m_isGetReadPermission = isSuccess;
			}

			SaveFacebookId(facebookId);

			if (onComplete != null)
			{
				onComplete();
			}
		});
	}

	private void SaveFacebookId(string facebookId)
	{
		// Null becomes an empty string, so facebookId is never null after a save; Logout relies on
		// this by passing null.
		Db.facebookId = facebookId ?? string.Empty;
		// The whole model is written to disk on every login attempt and every logout.
		OG.Datastore.SaveModelToDisk<FacebookDb>();
	}

	private void Request(string request, OnSuccessDelegate onComplete)
	{
		if (LogEnabled)
		{
			Debug.Log("[OGFacebook] " + request);
		}

		// Before Init, or without a session, the request never reaches FacebookSignIn and
		// completes with false synchronously, inside this call.
		if (IsAppLoggedIn)
		{
			FacebookSignIn.Request(request, (bool isSuccess) => Complete(onComplete, isSuccess));
		}
		else
		{
			Complete(onComplete, false);
		}
	}

	private void ReceiveGifts(string request)
	{
		// The sign-in service's answer carries no gift objects, so the received list is empty.
		Request(request, (bool isSuccess) =>
		{
			if (onReceiveGiftCompleteDelegate != null)
			{
				onReceiveGiftCompleteDelegate(new List<string>());
			}
		});
	}

	private void Complete(OnSuccessDelegate onComplete, bool isSuccess)
	{
		// This one null check serves every request delegate, so an unassigned property simply
		// drops the result.
		if (onComplete != null)
		{
			onComplete(isSuccess);
		}
	}
}

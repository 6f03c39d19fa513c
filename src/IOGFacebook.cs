using UnityEngine;


/// <summary>
/// Facebook login, score, request and share contract. Completion of each async call is reported
/// through the delegate properties below.
/// </summary>
public interface IOGFacebook
{
	/// <summary>
	/// Login state and the two permission levels are exposed as separate flags.
	/// </summary>
	bool IsAppLoggedIn		 { get; }
	bool IsGetReadPermission { get; }
	bool IsGetPublishPermission { get; }
	FacebookDb Db { get; }

	/// <summary>
	/// Both arguments default to an empty string.
	/// </summary>
	void Init(string facebookAppID = "", string appNamespace = "");

	/// <summary>
	/// The read and publish permission logins each report completion through their own delegate.
	/// </summary>
	void ReadPermissionLogin();
	void PublishPermissionLogin();
	// Logouts out.
	void Logout();
	// Get the profile picture of the user.
	Sprite GetSpriteOfUserPicture(string facebookId);

	/// <summary>
	/// Scores the post action.
	/// </summary>
	/// <param name="score">Score.</param>
	void ScorePostMe(int score);

	/// <summary>
	/// Scores the get me and friends. 
	/// </summary>
	void ScoreGetMeAndFriends();

	/// <summary>
	/// Scores the delete me.
	/// </summary>
	void ScoreDeleteMe();

	/// <summary>
	/// Sends the and share custom story.
	/// </summary>
	/// <param name="actionType">Action type.</param>
	/// <param name="objectType">Object type.</param>
	/// <param name="objectID">Object I.</param>
	/// <param name="explicitlyShared">If set to <c>true</c> explicitly shared.</param>
	void SendAndShareCustomStory(string actionType, string objectType, string objectID, bool explicitlyShared);

	/// <summary>
	/// Sends the invite request.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="title">Title.</param>
	/// <param name="maxRecipients">Max recipients.</param>
	/// <param name="filter">Filter.</param>
	void SendInviteRequest(string message, string title, int? maxRecipients = null, OGFacebook.FacebookFriendSeleter filter = OGFacebook.FacebookFriendSeleter.All);

	/// <summary>
	/// Refreshs the gift requests.
	/// </summary>
	void RefreshGiftRequests();

	/// <summary>
	/// Sends the askfor request.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="title">Title.</param>
	/// <param name="toUserId">To user identifier.</param>
	void SendAskforRequest(string message, string title, string objectId, string[] toUserId);

	/// <summary>
	/// Sends the askfor request.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="title">Title.</param>
	/// <param name="maxRecipients">Max recipients.</param>
	/// <param name="filter">Filter.</param>
	void SendAskforRequest(string message, string title, string objectId, int? maxRecipients = null, OGFacebook.FacebookFriendSeleter filter = OGFacebook.FacebookFriendSeleter.All);

	/// <summary>
	/// Replies the askfor request.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="title">Title.</param>
	/// <param name="requestId">Request identifier.</param>
	void ReplyAskforRequest(string message, string title, string objectId, string[] requestId);

	/// <summary>
	/// Replies all askfor request.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="title">Title.</param>
	/// <param name="objectId">Object identifier.</param>
	void ReplyAllAskforRequest(string message, string title, string objectId);

	/// <summary>
	/// Sends the gift request.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="title">Title.</param>
	/// <param name="toUserId">To user identifier.</param>
	void SendGiftRequest(string message, string title, string objectId, string[] toUserId);

	/// <summary>
	/// Sends the gift request.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="title">Title.</param>
	/// <param name="maxRecipients">Max recipients.</param>
	/// <param name="filter">Filter.</param>
	void SendGiftRequest(string message, string title, string objectId, int? maxRecipients = null, OGFacebook.FacebookFriendSeleter filter = OGFacebook.FacebookFriendSeleter.All);

	/// <summary>
	/// Receives the gift request.
	/// </summary>
	/// <param name="requestId">Request identifier.</param>
	void ReceiveGiftRequest(string[] requestId);

	/// <summary>
	/// Receives all gift request.
	/// </summary>
	void ReceiveAllGiftRequest();

	/// <summary>
	/// Share the specified toFrendId, title, description, shareUrl and photoUrl.
	/// </summary>
	/// <param name="toFrendId">To frend identifier.</param>
	/// <param name="title">Title.</param>
	/// <param name="description">Description.</param>
	/// <param name="shareUrl">Share URL.</param>
	/// <param name="photoUrl">Photo URL.</param>
	void Share(string toFrendId = "", string title = "", string description = "", string shareUrl = "", string photoUrl = "");


	/// <summary>
	/// Completion callbacks, one for each async operation above.
	/// </summary>
	OGFacebook.Delegate onReadPermissionLoginCompleteDelegate { get; set; }
	OGFacebook.Delegate onPublishPermissionLoginCompleteDelegate { get; set; }
	OGFacebook.Delegate onLogoutCompleteDelegate { get; set; }
	OGFacebook.OnSuccessDelegate onScorePostMeCompleteDelegate { get; set; }
	OGFacebook.OnSuccessDelegate onScoreGetMeAndFriendsCompleteDelegate { get; set; }
	OGFacebook.OnSuccessDelegate onScoreDeleteMeCompleteDelegate { get; set; }
	OGFacebook.OnSuccessDelegate onSendInviteRequestCompleteDelegate { get; set; }
	OGFacebook.OnSuccessDelegate onRefreshGiftRequestsCompleteDelegate { get; set; }
	/// <summary>
	/// Gift receipt has its own delegate type, separate from OnSuccessDelegate.
	/// </summary>
	OGFacebook.OnReceiveGiftCompleteDelegate onReceiveGiftCompleteDelegate { get; set; }
	OGFacebook.OnSuccessDelegate onSendGiftRequestCompleteDelegate { get; set; }
	OGFacebook.OnSuccessDelegate onSendAskforRequestCompleteDelegate { get; set; }
	OGFacebook.OnSuccessDelegate onReplyAskforRequestCompleteDelegate { get; set; }
	OGFacebook.OnUserPictureUpdate onUserPictureUpdate { get; set; }

}

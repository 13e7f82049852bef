/*
 * Runs Facebook SDK flows on behalf of several game screens. Each constructor stores one screen
 * object and, where given, caption, description and picture for a feed post. CallFBInit starts a
 * chain: initialization, login with email and publishing permission, a Graph request for the
 * user's id and name, then APICallback, which acts for the first non-null screen field in a fixed
 * order. The login screen either gets a feed post or the user's id and name for the server;
 * game-over, level-up, lucky box and settings screens get a feed post; the menu gets a friend
 * invite dialog whose outcome is written to static ShareNetWork fields.
 */
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;
using AssemblyCSharp;
using System.Linq;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class Face : MonoBehaviour
{
    /// <summary>
    /// The only constructor that leads APICallback to the friend invite dialog.
    /// </summary>
    public Face(MenuControl menu)
    {
        this.menu = menu;
    }

    private LoginControl login;
    private SettingControl setting;
    private GameOver gameover;
    private GameOverTour gameovertour;
    private GameOverTatTay gameovertattay;
    private LevelUp level;
    private Luckybox luckybox;

    private MenuControl menu;
    /// <summary>
    /// When true, a successful login posts a feed story instead of sending the user to the server;
    /// APICallback clears it after one use.
    /// </summary>
    private bool isshare;

    private string feedlinkcaption;
    private string feeedlinkdescription;
    private string feedpicture;


    public Face(LoginControl login)
    {
        this.isshare = false;
        this.login = login;
    }

    /// <summary>
    /// Sets no picture, so the post made for this screen uses the FeedPicture default.
    /// </summary>
    public Face(GameOver gameover, string feedlinkcaption, string feeedlinkdescription)
    {
        this.gameover = gameover;

        this.feedlinkcaption = feedlinkcaption;
        this.feeedlinkdescription = feeedlinkdescription;
    }

    public Face(GameOverTour tour, string feedlinkcaption, string feeedlinkdescription)
    {
        this.gameovertour = tour;

        this.feedlinkcaption = feedlinkcaption;
        this.feeedlinkdescription = feeedlinkdescription;
    }

    public Face(GameOverTatTay gm, string feedlinkcaption, string feeedlinkdescription)
    {
        this.gameovertattay = gm;

        this.feedlinkcaption = feedlinkcaption;
        this.feeedlinkdescription = feeedlinkdescription;
    }

    public Face(LoginControl login, bool isshare, string feedlinkcaption, string feeedlinkdescription, string feedpicture)
    {
        this.login = login;

        this.isshare = isshare;
        this.feedlinkcaption = feedlinkcaption;
        this.feeedlinkdescription = feeedlinkdescription;
        this.feedpicture = feedpicture;
    }

    public Face(SettingControl setting, string feedlinkcaption, string feeedlinkdescription, string feedpicture)
    {
        this.setting = setting;

        this.feedlinkcaption = feedlinkcaption;
        this.feeedlinkdescription = feeedlinkdescription;
        this.feedpicture = feedpicture;
    }
    //Level up
    public Face(LevelUp level, string feedlinkcaption, string feeedlinkdescription)
    {
        this.level = level;

        this.feedlinkcaption = feedlinkcaption;
        this.feeedlinkdescription = feeedlinkdescription;
    }
    //Luckybox
    public Face(Luckybox lucky, string feedlinkcaption, string feeedlinkdescription, string feedpicture)
    {
        this.luckybox = lucky;

        this.feedlinkcaption = feedlinkcaption;
        this.feeedlinkdescription = feeedlinkdescription;
        this.feedpicture = feedpicture;
    }

    /// <summary>
    /// Defaults shared by both CallFBFeed overloads; empty strings are passed to the SDK unchanged.
    /// </summary>
    public string FeedToId = string.Empty;
    public string FeedLink = "https://play.google.com/store/apps/details?id=com.example.pooltour";
    public string FeedLinkName = "PoolTour - TOP GAME FREE 2014";
    public string FeedPicture = "http://media.example:8086/adicons/icon_thangthua.jpg";
    public string FeedMediaSource = string.Empty;
    public string FeedActionName = string.Empty;
    public string FeedActionLink = string.Empty;
    public string FeedReference = string.Empty;
    public bool IncludeFeedProperties = true;
    private Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();

    public string FriendSelectorTitle = "Pool Tour 8 ball , amazing!";
    public string FriendSelectorMessage = "Derp";

    /// <summary>
    /// Index 0 means no filter; CallAppRequestAsFriendSelector adds the entry only when
    /// FriendFilterSelection is above 0.
    /// </summary>
    private string[] FriendFilterTypes = new string[] { "None (default)", "app_users", "app_non_users" };

    /// <summary>
    /// Parallel lists: FriendFilterGroupNames[i] pairs with the comma-separated id list in
    /// FriendFilterGroupIDs[i], and NumFriendFilterGroups must not exceed either count.
    /// </summary>
    private List<string> FriendFilterGroupNames = new List<string>();
    private List<string> FriendFilterGroupIDs = new List<string>();
    private int FriendFilterSelection = 0;
    private int NumFriendFilterGroups = 0;

    public string FriendSelectorData = "{}";
    public string FriendSelectorExcludeIds = string.Empty;
    public string FriendSelectorMax = string.Empty;

    public void CallFBInit()
    {
        // OnInitComplete is the completion callback, so a finished initialization goes straight
        // into login.
        FB.Init(this.OnInitComplete, "YOUR_FACEBOOK_APP_ID", true, true, true, false, true, this.OnHideUnity, null);
    }


    private void OnHideUnity(bool isGameShown)
    {
    }


    private void OnInitComplete()
    {
        CallFBLogin();
    }


    /*
     * Login
     * */

    private void CallFBLogin()
    {
        // Permissions are given as one comma-separated string.
        FB.Login("email,publish_actions", LoginCallback);
    }

    void LoginCallback(FBResult result)
    {
        // Three outcomes: an error is only logged; no error without a session counts as a cancel
        // and notifies the login screen; otherwise the user's id, name and link are requested.
        if (result.Error != null)
        {
            UnityPluginForWindowsPhone.myDebug.mDebug(1, "Loi login facebook");
        }
        else if (!FB.IsLoggedIn)
        {
            if (login != null)
            {
                login.CallCancelLoginFace();
            }
            UnityPluginForWindowsPhone.myDebug.mDebug(1, "Login cancel");
        }
        else
        {
            FB.API("/me?fields=id,name,link", Facebook.HttpMethod.GET, this.APICallback);
        }
    }

    void APICallback(FBResult result)
    {
        // The text is parsed before the error check; on error the method returns without using it,
        // and a missing id or name key throws KeyNotFoundException below.
        var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;

        if (result.Error != null)
        {
            return;
        }
        else
        {
            // Each constructor sets exactly one screen field, and the order here decides which
            // branch runs.
            if (login != null)
            {
                if (isshare)
                {
                    // Cleared before posting, so a later successful login on the same object goes
                    // to the server path.
                    isshare = false;
                    CallFBFeed(feedlinkcaption, feeedlinkdescription, feedpicture);
                }
                else
                {
                    string id = (string)dict["id"];
                    string name = (string)dict["name"];
                    login.CallLoginFaceToServer(id, name);
                }
            }
            else if (gameover != null)
            {
                CallFBFeed(feedlinkcaption, feeedlinkdescription);
            }
            else if (gameovertour != null)
            {
                CallFBFeed(feedlinkcaption, feeedlinkdescription);
            }
            else if (gameovertattay != null)
            {
                CallFBFeed(feedlinkcaption, feeedlinkdescription);
            }
            else if (level != null)
            {
                CallFBFeed(feedlinkcaption, feeedlinkdescription);
            }
            else if (luckybox != null)
            {
                CallFBFeed(feedlinkcaption, feeedlinkdescription, feedpicture);
            }
            else if (setting != null)
            {
                CallFBFeed(feedlinkcaption, feeedlinkdescription, feedpicture);
            }
            else if(menu != null)
            {
                CallAppRequestAsFriendSelector();
            }
        }
    }

    private void CallFBLogout()
    {
        FB.Logout();
    }


    /// <summary>
    /// Uses the FeedPicture default, while the three-argument overload uses the caller's picture;
    /// both pass FeedProperties only when IncludeFeedProperties is true.
    /// </summary>
    public void CallFBFeed(string FeedLinkCaption, string FeedLinkDescription)
    {
        Dictionary<string, string[]> feedProperties = null;
        if (this.IncludeFeedProperties)
        {
            feedProperties = this.FeedProperties;
        }
        FB.Feed(
            toId: this.FeedToId,
            link: this.FeedLink,
            linkName: this.FeedLinkName,
            linkCaption: FeedLinkCaption,
            linkDescription: FeedLinkDescription,
            picture: this.FeedPicture,
            mediaSource: this.FeedMediaSource,
            actionName: this.FeedActionName,
            actionLink: this.FeedActionLink,
            reference: this.FeedReference,
            properties: feedProperties,
            callback: this.Callback
        );
    }

    public void CallFBFeed(string feedlinkcaption, string feedlinkdescription, string feedpicture)
    {
        Dictionary<string, string[]> feedProperties = null;
        if (this.IncludeFeedProperties)
        {
            feedProperties = this.FeedProperties;
        }
        FB.Feed(
            toId: this.FeedToId,
            link: this.FeedLink,
            linkName: this.FeedLinkName,
            linkCaption: feedlinkcaption,
            linkDescription: feedlinkdescription,
            picture: feedpicture,
            mediaSource: this.FeedMediaSource,
            actionName: this.FeedActionName,
            actionLink: this.FeedActionLink,
            reference: this.FeedReference,
            properties: feedProperties,
            callback: this.Callback
        );
    }

    /// <summary>
    /// Feed results are not inspected.
    /// </summary>
    private void Callback(FBResult result)
    {

    }

    
    public void CallAppRequestAsFriendSelector()
    {
        int? maxRecipients = null;
        // A non-numeric or out-of-range value is logged and leaves maxRecipients null, so no limit
        // is sent.
        if (FriendSelectorMax != string.Empty)
        {
            try
            {
                maxRecipients = int.Parse(FriendSelectorMax);
            }
            catch (Exception e)
            {
                UnityPluginForWindowsPhone.myDebug.mDebug(1, e.Message);
            }
        }

        // "a,b" becomes two ids, and an empty string sends null so nobody is excluded.
        string[] excludeIds = (FriendSelectorExcludeIds == string.Empty) ? null : FriendSelectorExcludeIds.Split(',');
        List<object> filters = new List<object>();
        if (FriendFilterSelection > 0)
        {
            filters.Add(FriendFilterTypes[FriendFilterSelection]);
        }

        if (NumFriendFilterGroups > 0)
        {
            for (int i = 0; i < NumFriendFilterGroups; ++i)
            {
                filters.Add(new FBAppRequestsFilterGroup(FriendFilterGroupNames[i], FriendFilterGroupIDs[i].Split(',').ToList()));
            }
        }

        FB.AppRequest(
            message: FriendSelectorMessage,
            actionType: null,
            filters: (filters.Count > 0) ? filters : null,
            excludeIds: excludeIds,
            maxRecipients: maxRecipients,
            data: FriendSelectorData,
            title: FriendSelectorTitle,
            callback: this.CallbackRequest
        );
    }

    private void CallbackRequest(FBResult result)
    {
        // Set first, so completion is flagged whatever the outcome; isinvitecommit is true only
        // when there is no error and the text is non-empty, and that trimmed text is kept in
        // datainvitefriend.
        ShareNetWork.ishoanthanhmoiban = true;

        if (!string.IsNullOrEmpty(result.Error))
        {
            ShareNetWork.isinvitecommit = false;
        }
        else if (!string.IsNullOrEmpty(result.Text))
        {            
            ShareNetWork.isinvitecommit = true;
            ShareNetWork.datainvitefriend = result.Text.Trim();
        }
        else if (result.Texture != null)
        {
            ShareNetWork.isinvitecommit = false;
        }
        else
        {
            ShareNetWork.isinvitecommit = false;
        }
    }
}

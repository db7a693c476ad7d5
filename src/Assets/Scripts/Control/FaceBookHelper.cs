using System.Text.Json;

/// <summary>
/// Facebook：登录、取得好友列表、头像的查询地址
/// </summary>
public class FaceBookHelper
{
    /// <summary>
    /// 头像(宽x高)的查询地址，交给FB.API
    /// </summary>
    public static string GetPictureURL(string FBId, int Width, int Height)
    {
        // Relative Graph API path. For example, id "123" at 64x64 gives
        // "/123/picture?width=64&height=64".
        return "/" + FBId + "/picture?width=" + Width + "&height=" + Height;
    }

    /// <summary>
    /// 登录Facebook，成功时记下登录状态和FB账号
    /// </summary>
    public void FB_CallFBLogin(FacebookDelegate Callback)
    {
        // Callback runs on every result. The login state and account are stored only when the
        // login succeeded.
        FB.Login("public_profile,user_friends", delegate (FBResult Result)
        {
            if (FB.IsLoggedIn)
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = true;
                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = FB.UserId;
            }
            if (Callback != null)
            {
                Callback(Result);
            }
        });
    }

    /// <summary>
    /// 取得FB好友(V_Friend：FBID → 名字, 头像地址)，发GetFBFriendOK或GetFBFriendNotOK
    /// </summary>
    public void FB_GetUserFriend()
    {
        FB.API("/me/friends", Facebook.HttpMethod.GET, UserFriend_CallBack);
    }

    private void UserFriend_CallBack(FBResult Result)
    {
        LevelDB lvDB = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB;
        // On error the previous friend list is kept unchanged.
        if (Result.Error != null)
        {
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendNotOK);
            return;
        }
        // Cleared before filling, so friends no longer returned disappear from the list.
        lvDB.V_Friend.Clear();
        using JsonDocument doc = JsonDocument.Parse(Result.Text);
        foreach (JsonElement friend in doc.RootElement.GetProperty("data").EnumerateArray())
        {
            string id = friend.GetProperty("id").GetString();
            // Each value is {name, picture path}. A repeated id keeps its last entry.
            lvDB.V_Friend[id] = new string[] { friend.GetProperty("name").GetString(), GetPictureURL(id, 64, 64) };
        }
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendOK);
    }
}

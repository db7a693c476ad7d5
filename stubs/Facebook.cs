// Stand-in for the Facebook SDK for Unity (FB, FBResult, Facebook.HttpMethod, FacebookDelegate). Facebook is a
// sign-in service, so this is a local one: the host sets the person at the phone and their friends. FB.API answers
// the friends query ("/me/friends") from that list and a picture query ("/<id>/picture?width=..&height=..") with
// a blank texture of that size.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod
    {
        GET,
        POST,
    }
}

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
    public string Error;
    public string Text;
    public Texture2D Texture;
}

public static class FB
{
    private static string s_UserId = string.Empty;
    private static (string Id, string Name)[] s_Friends = new (string, string)[0];

    public static bool IsLoggedIn { get; private set; }
    public static string UserId { get { return IsLoggedIn ? s_UserId : string.Empty; } }

    /// <summary>Host: the person at the phone (empty: nobody signs in) and their friends; nobody is logged in yet.</summary>
    public static void SetLocalUser(string id, params (string Id, string Name)[] friends)
    {
        s_UserId = id;
        s_Friends = friends;
        IsLoggedIn = false;
    }

    /// <summary>Signs the local user in; with nobody at the phone the login is cancelled.</summary>
    public static void Login(string scope, FacebookDelegate callback)
    {
        IsLoggedIn = s_UserId != string.Empty;
        callback(new FBResult { Error = IsLoggedIn ? null : "Login cancelled" });
    }

    public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback)
    {
        FBResult result = new FBResult();
        string[] path = query.Split('?');
        if (path[0].EndsWith("/picture"))
        {
            Dictionary<string, int> size = path[1].Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
            result.Texture = new Texture2D(size["width"], size["height"]);
        }
        else if (path[0] != "/me/friends") result.Error = "Unknown query " + query;
        else if (!IsLoggedIn) result.Error = "An active access token must be used";
        else result.Text = JsonSerializer.Serialize(new { data = s_Friends.Select(f => new { id = f.Id, name = f.Name }) });
        callback(result);
    }
}

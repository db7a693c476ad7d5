/*
 * Posts form requests to the game server and hands the response text to a callback. NetManager
 * only supplies the callback delegate type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;

public class NetManager
{
    public delegate void RequestCallbackStringTable(string Result);
}

/// <summary>
/// 向游戏服务器发请求：POST到 m_ServerUrl + 请求名，参数为表单，回答的文本交给回调
/// </summary>
public class WebHelper
{
    /// <summary>
    /// 游戏服务器的地址(设置)
    /// </summary>
    public string m_ServerUrl = "http://127.0.0.1:8080/";

    private HttpClient m_Client = new HttpClient();

    public void F_PostInfoGetResult(string Name, Hashtable Parameter, NetManager.RequestCallbackStringTable Callback, bool IfShowLoading = true)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        // A null Parameter sends an empty form.
        if (Parameter != null)
        {
            foreach (DictionaryEntry entry in Parameter)
            {
                // Keys and values are sent as their ToString text. For example, an int id 5
                // becomes "5".
                form.Add(entry.Key.ToString(), entry.Value.ToString());
            }
        }
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, m_ServerUrl + Name);
        request.Content = new FormUrlEncodedContent(form);
        // The send blocks, so the callback runs before F_PostInfoGetResult returns and callers see
        // the new data right after the call.
        HttpResponseMessage response = m_Client.Send(request);
        Callback(response.Content.ReadAsStringAsync().Result);
    }
}

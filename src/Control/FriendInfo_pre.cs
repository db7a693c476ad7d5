/*
 * Shows one gift or request entry, taken from the bag DB at an index. It displays the sender,
 * messages, amount, a background chosen by value type, and either a single button or an
 * agree/disagree pair. Clicks pass the entry's Id, with 0 or 1, to the parent GiftSystem_pre's
 * GetBouns. F_initBagInfo must run before F_StartGetIcon, which reads the loaded entry to fetch
 * the sender's Facebook picture and the entry's background image, each requested at most once per
 * instance.
 */
using UnityEngine;

public class FriendInfo_pre : ViewBase
{
    BagDB.BagBonus myBagInfo;
    public UISprite colorBG;
    public UISprite IconBG;
    public BoxCollider BoxA;
    public BoxCollider BoxB;
    public BoxCollider BoxC;
    public UISprite BagIcon;
    public UILabel BagSendName;
    public UILabel BagScre;
    public UILabel BagScre2;
    public UILabel BagReceiveBtn;
    public UILabel BagAgreeBtn;
    public UILabel BagDisagreeBtn;
    public UISprite BagSprite;
    public GameObject NotAgreeObj;
    public GameObject AgreeObj;
    public GameObject X2Obj;
    public UILabel Rate;
    public UILabel Value;



    int m_index;
    GiftSystem_pre parentScr;
    /// <summary>
    /// These two flags are set before each request and never reset, so repeated F_StartGetIcon
    /// calls issue no duplicate downloads, and a failed download is not retried by this instance.
    /// </summary>
    bool m_IsDownLoadIcon;
    bool m_IsDownLoadBG;

    string m_FBGift = "SmallFb";
    string m_FriendGift = "SmallGift";
    string m_GcmGift = "SmallCoins";
    string m_RaceGift = "SmallTrophy";
    string m_LevelGift = "Smallevel";
    string m_GiftBack = "SmallGift";
    string m_FBRequestGift = "SmallRequest";
    string m_DailyBonus = "SmallCoins";
    string m_PackAge = "PackAge";
    string m_Coins = "Coins";
    string m_Diam = "Diam";
    string m_Wild = "Wild";
    string m_Double = "Double";
    /// <summary>
    /// Relative file path of the entry's background image. F_StartGetIcon builds it, and ShowBagImg
    /// loads from it once the file is present.
    /// </summary>
    string m_BagBG = string.Empty;

    public void F_initBagInfo(int index,GameObject parent)
    {
        safeUseDB();
        // The parent must carry GiftSystem_pre; otherwise parentScr is null and the click handlers
        // throw.
        parentScr = parent.GetComponent<GiftSystem_pre>();
        m_index = index;
        safeUseDB();
        GetInfoByStyle(m_index);
        // A null entry means nothing is stored at this index, and the row keeps its prefab
        // defaults.
        if (myBagInfo != null)
        {
            ShowInfo();
        }
    }

    /// <summary>
    /// Disabling all three colliders makes the row ignore every button click.
    /// </summary>
    public void F_SetOffBagInfo()
    {
        BoxA.enabled = false;
        BoxB.enabled = false;
        BoxC.enabled = false;
    }

    public void F_StartGetIcon()
    {
        // FBId "0" means the sender has no Facebook picture. A picture already in AllPngWH is
        // reused without a request.
        if (myBagInfo.FBId != "0")
        {
            if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(myBagInfo.FBId, "AllPngWH"))
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(BagIcon, myBagInfo.FBId, "AllPngWH",string.Empty);
            }
            else
            {
                if (!m_IsDownLoadIcon)
                {
                    m_IsDownLoadIcon = true;
                    FB.API(FaceBookHelper.GetPictureURL(myBagInfo.FBId, 64, 64), Facebook.HttpMethod.GET, Picture_Callback);
                }
                
            }
        }
            // This step runs whatever the FBId is. Example: Id 42 gives "bag/42_Bag.png", used
            // both as the saved file name and as the atlas key. An empty BagBG loads nothing, but
            // the flag is still set.
            if (!m_IsDownLoadBG)
            {
                m_IsDownLoadBG = true;
                m_BagBG = "bag/" + myBagInfo.Id.ToString() + "_Bag.png";
                if (myBagInfo.BagBG != string.Empty)
                {

                    if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BagBG))
                    {
                        ShowBagImg(string.Empty);
                    }
                    else
                    {
                        // The file is fetched from the entry's BagBG source, saved under m_BagBG,
                        // and then ShowBagImg is called. ShowBagImg ignores its string argument.
                        m_ControlMgr.m_ResHelper.F_DownLoadFile(myBagInfo.BagBG, m_BagBG, ShowBagImg);
                    }
                }
            }
    }

    /// <summary>
    /// Both this method and Picture_Callback write to BagIcon, so whichever finishes last decides
    /// the image. The 64 scale is applied even when loading the file returns null.
    /// </summary>
    void ShowBagImg(string xml)
    {
        Texture2D _Bag = null;
        if (BagIcon != null)
        {
            if (m_BagBG != null)
            {
                _Bag = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BagBG);
            }
            if (_Bag != null)
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BagIcon, m_BagBG, _Bag, "AllPngWH", "FriendInfo");
            }
            BagIcon.transform.localScale = new Vector3(64, 64, 1);
        }
    }

    void Picture_Callback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
            return;
        }
        Debug.Log("排行头像加载完成");
        if (BagIcon != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(BagIcon, result.Texture, myBagInfo.FBId, "AllPngWH", "FBHead");
            BagIcon.transform.localScale = new Vector3(76, 76, 1);
        }
    }


    /// <summary>
    /// Collect and Agree both report 0 to the parent, and Disagree reports 1.
    /// </summary>
    void OnClickCollect()
    {
        parentScr.GetBouns(myBagInfo.Id,0);
	}

    void OnClickAgree()
    {
        parentScr.GetBouns(myBagInfo.Id, 0);
    }

    void OnClickDisagree()
    {
        parentScr.GetBouns(myBagInfo.Id, 1);
    }
	// Use this for initialization
	void Start () 
    {
	}

    void ShowInfo()
    {
        // A non-empty Rate shows the multiplier block with the Rate and Value texts.
        if (myBagInfo.Rate != string.Empty)
        {
            X2Obj.SetActive(true);
            Rate.text = myBagInfo.Rate;
            Value.text = myBagInfo.Value;
        }

        BagSendName.text = myBagInfo.SendName;
        BagScre.text = myBagInfo.Msg;
        // Msg2 is parsed as a long and shown with "$" and group separators, e.g. "1500000" becomes
        // "$1,500,000" under an English culture. Non-numeric text throws.
        if (myBagInfo.Msg2 != string.Empty)
        {
            BagSprite.gameObject.SetActive(true);
            BagScre2.text = "$" + long.Parse(myBagInfo.Msg2).ToString("n0");
        }

        // The value type serves as a sprite name when the atlas contains it, otherwise "100".
        // colorBG uses its last digit, e.g. 203 gives "color3".
        string _val = myBagInfo.Valuetype.ToString();
        if (IconBG.atlas.GetListOfSprites().Contains(_val))
        {
            IconBG.spriteName = _val;
        }
        else
        {
            IconBG.spriteName = "100";
        }
        colorBG.spriteName = "color"+_val.Substring(_val.Length - 1, 1);
            

        BagReceiveBtn.text = myBagInfo.Btn.ToUpper();
        // Type 7 alone hides the single-button collider and shows the agree/disagree pair labelled
        // with Btn and Btn2. Types 1 to 6 and 8 to 14 show NotAgreeObj. Any other type leaves both
        // objects as the prefab set them.
        if (myBagInfo.Type == 1)
        {
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == 2)
        {
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == 3)
        {
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == 4)
        {
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == 5)
        {
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == 6)
        {
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == 7)
        {
            BoxA.gameObject.SetActive(false);
            AgreeObj.SetActive(true);
            BagAgreeBtn.text = myBagInfo.Btn;
            BagDisagreeBtn.text = myBagInfo.Btn2;
        }
        else if (myBagInfo.Type == 8)
        {
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == 9)
        {
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == 10)
        {
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == 11)
        {
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == 12)
        {
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == 13)
        {
            NotAgreeObj.SetActive(true);
        }
        else if (myBagInfo.Type == 14)
        {
            NotAgreeObj.SetActive(true);
        }
    }

    void GetInfoByStyle(int index)
    {
        myBagInfo = m_ControlMgr.m_DBMgr.m_BagDB.F_GetRankByIndex(index);
    }
}

/*
 * Moves one jumping wild token across the reel grid. The parent JumpWild_pre instantiates the
 * token, gives it a list of "icon_change" hops split on commas, and calls SetPos with the starting
 * cell. RefurbishPos loads the next hop into the DiaPointAnim tween, and Update waits out a delay,
 * turns the jump graphic toward the target and plays the tween. MoveTweenEnd restores the idle
 * pose and schedules CreatWild, which may leave a wild or moving-wild copy on the landing cell
 * before calling RefurbishPos again. After the last hop MoveEnd reports to the parent; the spawned
 * copies start animating on jumpWildEnd and are destroyed with the token on StartSpin.
 */
using System.Collections.Generic;
using UnityEngine;

public class JumpEffArr_pre : ViewBase, EventHandler
{
    /// <summary>
    /// Set in Start; every sound helper looks up clips by this mission's name, so those helpers
    /// depend on Start having run first.
    /// </summary>
    MissionDB.MissionInfo m_myMission;
    public Animator animator;
    /// <summary>
    /// Static wild copies dropped on cells, one of them made in Start; both lists are animated on
    /// jumpWildEnd and destroyed on StartSpin.
    /// </summary>
    private List<GameObject> WildAnimList = new List<GameObject>();
    private List<GameObject> MoveWildAnimList = new List<GameObject>();
    public GameObject JumpEff, JumpAminObj, WildAnim, MoveWildAnim,frogPic;
    /// <summary>
    /// Assigned by the parent before SetPos. Each entry is "iconIndex_changeKind" split on '_', so
    /// "5_1" means jump to icon cell 5 and leave a static wild there.
    /// </summary>
    public string[] PosArr;
    public GameObject[] EffArr;
    public TweenPosition DiaPointAnim;
    // 设定移动参数
    private bool m_IfStartMove = false;
    private bool m_IfDelay = false;
    private float m_DelayTime = 1.5f;
    /// <summary>
    /// Starts at 0.5 while the threshold is 1.5, so the first hop waits 1.0 s of accumulated frame
    /// time. Update resets it to 0, which gives a 1.5 s wait, and CreatWild's case 0 sets it back
    /// to 0.5 for a 1.0 s wait.
    /// </summary>
    private float m_DelayTimeGo = 0.5f;
    private Vector3 NextPos;
    /// <summary>
    /// Change kind of the current hop, read by CreatWild: 0 leaves nothing, 1 leaves a static wild,
    /// 2 leaves a moving-wild copy, and any other value leaves nothing.
    /// </summary>
    private int NextChange;
    private GameObject Eff;
    /// <summary>
    /// Starting cell from SetPos; MoveEnd removes this key from JumpWildIconPos, the dictionary the
    /// parent iterated to spawn tokens.
    /// </summary>
    private int IndexPos;
    /// <summary>
    /// Number of hops consumed so far and index of the next PosArr entry; it only grows, so each
    /// entry is used once.
    /// </summary>
    private int WildNum;
    private float moveTime = 0.5f;
    private int NowIconNum;
    private AudioClip m_JumpEffAudio;
    private AudioClip m_JumpEffEndAudio;
    private AudioClip m_JumpEffCreatAudio;
    private AudioClip m_CreatIconAudio1;
    private AudioClip m_CreatIconAudio2;
    private AudioClip m_CreatIconAudio3;
    /// <summary>
    /// Source of the last jump or landing sound, kept so the next of those two can stop it before
    /// playing; creation sounds are not tracked here.
    /// </summary>
    private AudioSource m_Source;

    // Use this for initialization
    void Start()
    {
        // Start runs on the first frame after instantiation, so it comes after the parent's SetPos
        // call and the wild copy below lands on the starting cell.
        safeUseDB();
        // JumpOut later enables the TweenScale on this same EffArr slot, so V_JumpWildNum must be
        // a valid index into EffArr.
        EffArr[m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWildNum].SetActive(true);
        RegisterEventHandle(EM_GAMEEVENT.jumpWildEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        PlayJumpEffCreatSound();
        GameObject temp = Instantiate(WildAnim) as GameObject;
        temp.transform.parent = this.transform.parent;
        temp.transform.localScale = new Vector3(1f, 1f, 1f);
        temp.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z + 0.1f);
        WildAnimList.Add(temp);
    }

    /// <summary>
    /// jumpWildEnd is sent by the parent once every token has finished and starts the copies'
    /// animations; StartSpin removes everything before the next spin.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.jumpWildEnd)
        {
            PlayWildAnimList();
        }
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            CleanIcon();
        }
    }
    /// <summary>
    /// Enables UISpriteAnimation on the spawned copies: a static copy has only its first one
    /// enabled, while every animation under a moving-wild copy is enabled, because such a copy can
    /// keep several JumpMoveWildAnim children.
    /// </summary>
    private void PlayWildAnimList()
    {
        if (WildAnimList.Count != 0)
        {
            foreach (GameObject gameobj in WildAnimList)
            {
                gameobj.GetComponentInChildren<UISpriteAnimation>().enabled = true;
            }
        }
        if (MoveWildAnimList.Count != 0)
        {
            foreach (GameObject gameobj in MoveWildAnimList)
            {
                for (int i = 0; i < gameobj.GetComponentsInChildren<UISpriteAnimation>().Length; i++)
                {
                    gameobj.GetComponentsInChildren<UISpriteAnimation>()[i].enabled = true;
                }
            }
        }
    }
    /// <summary>
    /// Places the token on the starting cell before RefurbishPos, because RefurbishPos uses the
    /// current local position as the tween's from point.
    /// </summary>
    public void SetPos(int indexPos)
    {
        IndexPos = indexPos;
        this.transform.localPosition = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(IndexPos);
        RefurbishPos();
    }
    /// <summary>
    /// Example: with PosArr {"5_1","9_0"}, the first call sets NowIconNum 5 and NextChange 1, aims
    /// the tween at cell 5 at z -20, arms the delay and raises WildNum to 1. The second call
    /// handles cell 9. The third finds WildNum 2 equal to the length and schedules the finish, and
    /// an empty PosArr goes straight there. A malformed entry makes int.Parse throw.
    /// </summary>
    private void RefurbishPos()
    {
        if (WildNum < PosArr.Length)
        {
            string[] Pos = PosArr[WildNum].Split(new char[] { '_' });
            NowIconNum = int.Parse(Pos[0]);
            NextPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(NowIconNum);
            NextChange = int.Parse(Pos[1]);
            DiaPointAnim.from = this.transform.localPosition;
            DiaPointAnim.to = new Vector3(NextPos.x, NextPos.y, -20);
            DiaPointAnim.duration = moveTime;
            // Arms the wait in Update; the tween does not play until that delay has elapsed.
            m_IfDelay = true;
            WildNum++;
        }
        else
        {
            //停止移动
            Invoke("JumpOut", 1.5f);
            // JumpOut plays the exit scale and sound at 1.5 s; MoveEnd follows one second later,
            // so the parent is notified only after that effect has had time to run.
            Invoke("MoveEnd", 2.5f);
        }
    }
    private void JumpOut()
    {
        EffArr[m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWildNum].GetComponent<TweenScale>().enabled = true;
        PlayJumpEffAudioSound();
    }
    // Update is called once per frame
    void Update()
    {
        if (m_IfDelay)
        {
            m_DelayTimeGo += Time.deltaTime;
            if (m_DelayTimeGo > m_DelayTime)
            {
                //算出要朝向的图片方向
                Vector3 target = new Vector3(NextPos.x - this.transform.localPosition.x, NextPos.y - this.transform.localPosition.y, 0);
                // Vector3.Angle is unsigned, so the sign comes from the cross product against
                // forward. With an unrotated token and a target of (100,0,0), the angle is 90 and
                // the cross product is (0,0,-100). Its dot with forward is -100, so dir is -1 and
                // the turn is -90.
                float angle = Vector3.Angle(this.transform.up, target);
                Vector3 normal = Vector3.Cross(this.transform.up, target);
                // Mathf.Sign returns 1 for zero, so dir is always 1 or -1 and one of the two
                // branches below runs.
                float dir = Mathf.Sign(Vector3.Dot(normal, this.transform.forward));
                angle *= dir;
                // Rotate adds to the current rotation; MoveTweenEnd zeroes JumpAminObj's angles
                // after each hop, so every turn starts from zero.
                JumpAminObj.transform.Rotate(JumpAminObj.transform.forward, angle);
                //然后调整图片方向
                if (dir == -1)
                {
                    frogPic.transform.localEulerAngles = new Vector3(0, 0, 55);
                }
                else
                {
                    frogPic.transform.localEulerAngles = new Vector3(0, -180, 55);
                }
                // Resetting to 0 makes the next hop wait the full 1.5 s unless CreatWild raises it
                // to 0.5.
                m_DelayTimeGo = 0f;
                m_IfDelay = false;
                m_IfStartMove = true;
                JumpEff.SetActive(false);
                animator.SetBool("canJump", true);
            }
        }
        if (m_IfStartMove)
        {
            m_IfStartMove = false;
            PlayJumpEffAudioSound();
            // Reset comes before Play so the tween, which MoveTweenEnd disabled, runs again from
            // the from point that RefurbishPos set.
            DiaPointAnim.Reset();
            DiaPointAnim.Play(true);
        }
    }
    /// <summary>
    /// Landing step: restores the idle pose, disables the tween and runs CreatWild one second
    /// later, and CreatWild in turn starts the next hop.
    /// </summary>
    private void MoveTweenEnd()
    {
        JumpAminObj.transform.localEulerAngles = new Vector3(0, 0, 0);
        JumpEff.SetActive(true);
        animator.SetBool("canJump", false);
        DiaPointAnim.enabled = false;
        Invoke("CreatWild", 1f);
        PlayJumpEffEndSound();
    }
    private void CreatWild()
    {
        // Example: NextChange 2 at NowIconNum 16 spawns a moving-wild copy and destroys its
        // JumpMoveWildAnim2 and JumpMoveWildAnim4 children; icon numbers without a case keep all
        // children.
        switch (NextChange)
        {
            case 0:
                // Shortens the next wait to 1.0 s, since nothing is spawned for this kind.
                m_DelayTimeGo = 0.5f;
                PlayCreatIconSound1();
                break;
            case 1:
                GameObject temp = Instantiate(WildAnim) as GameObject;
                temp.transform.parent = this.transform.parent;
                temp.transform.localScale = new Vector3(1f, 1f, 1f);
                temp.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z + 0.1f);
                WildAnimList.Add(temp);
                PlayCreatIconSound2();
                break;
            case 2:
                GameObject tempMove = Instantiate(MoveWildAnim) as GameObject;
                tempMove.transform.parent = this.transform.parent;
                tempMove.transform.localScale = new Vector3(1f, 1f, 1f);
                tempMove.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z + 0.1f);
                // Which children are removed depends only on the landing cell number. FindChild
                // returns null for a missing name and .gameObject would then throw, so the prefab
                // must contain every child named here.
                switch (NowIconNum)
                {
                    case 0://delect:1;2
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim2").gameObject);
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim3").gameObject);
                        break;
                    case 1://delect:2
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim3").gameObject);
                        break;
                    case 2://delect:2
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim3").gameObject);
                        break;
                    case 3://delect:0;2
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim1").gameObject);
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim3").gameObject);
                        break;
                    case 4://delect:1
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim2").gameObject);
                        break;
                    case 7://delect:0
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim1").gameObject);
                        break;
                    case 8://delect:1
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim2").gameObject);
                        break;
                    case 11://delect:0
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim1").gameObject);
                        break;
                    case 12://delect:1
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim2").gameObject);
                        break;
                    case 15://delect:0
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim1").gameObject);
                        break;
                    case 16://delect:1;3
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim2").gameObject);
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim4").gameObject);
                        break;                    
                    case 17://delect:3
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim4").gameObject);
                        break;                    
                    case 18://delect:3
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim4").gameObject);
                        break;                    
                    case 19://delect:0;3
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim1").gameObject);
                        Destroy(tempMove.transform.FindChild("JumpMoveWildAnim4").gameObject);
                        break;
                    default:
                        break;
                }
                MoveWildAnimList.Add(tempMove);
                PlayCreatIconSound3();
                break;
            default:
                break;
        }
        // Reached on every branch, so the hop chain continues even for unknown NextChange values.
        RefurbishPos();
    }
    private void MoveEnd()
    {
        // The key is removed before CheckMoveEnd so the parent sees an empty dictionary when the
        // last token finishes.
        m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Remove(IndexPos);
        transform.parent.gameObject.GetComponent<JumpWild_pre>().CheckMoveEnd();
    }
    /// <summary>
    /// Destroys the copies and then this token; OnDestroy then unregisters the event handlers.
    /// </summary>
    private void CleanIcon()
    {
        if (WildAnimList.Count != 0)
        {
            foreach (GameObject gameobj in WildAnimList)
            {
                Destroy(gameobj.gameObject);
            }
        }
        if (MoveWildAnimList.Count != 0)
        {
            foreach (GameObject gameobj in MoveWildAnimList)
            {
                Destroy(gameobj.gameObject);
            }
        }
        MoveWildAnimList.Clear();
        WildAnimList.Clear();
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Stops the previous jump or landing sound and refreshes the clip when the mission's pack has
    /// one; otherwise the clip cached earlier, initially null, is passed on. It plays only when the
    /// effect setting is non-zero.
    /// </summary>
    private void PlayJumpEffAudioSound()
    {
        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "JumpEffAudio") != null)
        {
            m_JumpEffAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "JumpEffAudio");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_JumpEffAudio, false);
        }
    }
    private void PlayJumpEffEndSound()
    {
        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "JumpEffEndAudio") != null)
        {
            m_JumpEffEndAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "JumpEffEndAudio");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_JumpEffEndAudio, false);
        }
    }
    /// <summary>
    /// Uses the same lookup and setting check as the jump sound, but neither stops nor keeps the
    /// returned source, so these sounds can overlap.
    /// </summary>
    private void PlayJumpEffCreatSound()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "JumpEffCreatAudio") != null)
        {
            m_JumpEffCreatAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "JumpEffCreatAudio");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_JumpEffCreatAudio, false);
        }
    }
    private void PlayCreatIconSound1()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "CreatIconAudio1") != null)
        {
            m_CreatIconAudio1 = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "CreatIconAudio1");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CreatIconAudio1, false);
        }
    }
    private void PlayCreatIconSound2()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "CreatIconAudio2") != null)
        {
            m_CreatIconAudio2 = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "CreatIconAudio2");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CreatIconAudio2, false);
        }
    }
    private void PlayCreatIconSound3()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "CreatIconAudio3") != null)
        {
            m_CreatIconAudio3 = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "CreatIconAudio3");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CreatIconAudio3, false);
        }
    }
    void OnDestroy()
    {
        // Takes this token off event dispatch so a destroyed token gets no later jumpWildEnd or
        // StartSpin.
        this.UnregisterObjEvent(this);
    }
}

/*
 * Moves an icon in its parent's space from one point to another over FlyTime seconds, then
 * optionally messages a receiver and its parents and destroys the icon. Each subclass's F_Init
 * chooses start, end and receiver and calls StartFly; Update interpolates linearly until the time
 * is up.
 */
using UnityEngine;

/// <summary>
/// 飞向收集条的图标：在FlyTime秒内从起点移动到终点(父物体中的位置)，到达后按名字回调收集条并销毁自己
/// </summary>
public class FlyIcon_pre : MonoBehaviour
{
    public float FlyTime = 0.5f;

    private Vector3 m_From;
    private Vector3 m_To;
    private float m_FlyTimeGo;
    private bool m_IfFly;
    private Component m_Callback;
    private string m_CallbackName;

    /// <summary>
    /// 开始飞：到达后把CallbackName发给Callback和它的各层父物体，Callback为null时不回调
    /// </summary>
    protected void StartFly(Vector3 From, Vector3 To, Component Callback, string CallbackName)
    {
        m_From = From;
        m_To = To;
        m_Callback = Callback;
        m_CallbackName = CallbackName;
        m_FlyTimeGo = 0f;
        m_IfFly = true;
        transform.localPosition = From;
    }

    void Update()
    {
        if (!m_IfFly)
        {
            return;
        }
        m_FlyTimeGo += Time.deltaTime;
        // Clamp01 keeps an overshooting last frame on To; with FlyTime 0.5 the icon is 40% of the
        // way after 0.2 s. FlyTime 0 makes the ratio infinite, which clamps to 1, so the icon
        // lands on the first Update.
        transform.localPosition = m_From + (m_To - m_From) * Mathf.Clamp01(m_FlyTimeGo / FlyTime);
        if (m_FlyTimeGo >= FlyTime)
        {
            m_IfFly = false;
            if (m_Callback != null)
            {
                m_Callback.SendMessageUpwards(m_CallbackName);
            }
            Destroy(gameObject);
        }
    }
}

/// <summary>
/// 收集条的钻石：从调用者放好的位置(格子上)飞到钻石数上
/// </summary>
public class DiamondPoint_pre : FlyIcon_pre
{
    public void F_Init(float OriginX, float OriginY, float EndX, float EndY, float Z)
    {
        // No receiver is given, so arrival only destroys the icon.
        StartFly(transform.localPosition, new Vector3(EndX, EndY, Z), null, null);
    }
}

/// <summary>
/// 钱包：飞到图标价值上，到达后收集条EndWalletPoint
/// </summary>
public class WalletPoint_pre : FlyIcon_pre
{
    public void F_Init(float OriginX, float OriginY, float EndX, float EndY)
    {
        float z = transform.localPosition.z;
        // Both ends keep the icon's current z; the message starts at the parent and climbs to the
        // root.
        StartFly(new Vector3(OriginX, OriginY, z), new Vector3(EndX, EndY, z), transform.parent, "EndWalletPoint");
    }
}

/// <summary>
/// 收集的图标：和钱包一样飞到收集条上，到达后收集条EndWalletPoint
/// </summary>
public class CollectSpriteIcon_pre : WalletPoint_pre
{
}

/// <summary>
/// 格子上的收集图标动画：在格子上播放，结束后Owner的EndIcon16_Anim
/// </summary>
public class Icon_16Anim_pre : FlyIcon_pre
{
    public void F_Init(float OriginX, float OriginY, float Z, GameObject Owner)
    {
        // Start and end are the same point, so the icon holds still for FlyTime seconds before
        // messaging Owner and its parents; Owner must not be null.
        StartFly(transform.localPosition, transform.localPosition, Owner.transform, "EndIcon16_Anim");
    }
}

/// <summary>
/// 收集值上的动画：播放结束后收集条EndDelayAnim
/// </summary>
public class DelayAnim_pre : FlyIcon_pre
{
    public void F_Init(float OriginX, float OriginY)
    {
        StartFly(transform.localPosition, transform.localPosition, transform.parent, "EndDelayAnim");
    }
}

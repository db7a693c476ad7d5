/*
 * Spins its transform around the z axis at m_PlaySpeed degrees per second. At -320 it makes one
 * turn about every 1.1 seconds.
 */
using UnityEngine;

public class LoadingAnim_pre : ViewBase,AlertHandler
{
    private float m_NowRotateZ;//表示旋转的幅度
    /// <summary>
    /// 代表着loading的速度
    /// </summary>
    public int m_PlaySpeed = -320;//代表着loading的速度
   
    void Update()
    {
        // The angle keeps accumulating and is never wrapped.
        m_NowRotateZ += m_PlaySpeed * Time.deltaTime;
        transform.localEulerAngles =new Vector3(0,0,m_NowRotateZ);
    }
    #region 实现接口
    public void F_ShowAlert(string Parameter)
    {
    }
    public void F_ClosedAlert()
    {
    }
    #endregion 
}

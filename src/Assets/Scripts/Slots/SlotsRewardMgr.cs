using UnityEngine;

/// <summary>
/// 中奖显示：场景中"RewardPanel"物体上，中奖的特效是它的子物体
/// </summary>
public class SlotsRewardMgr : MonoBehaviour
{
    /// <summary>
    /// 开始摇奖：收起上次的中奖显示
    /// </summary>
    public void StartSpin()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}

/*
 * Makes a UICenterOnChild list jump so that one chosen child sits at the centre, by shifting the
 * list's local x.
 */
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// UICenterOnChild的扩展
    /// </summary>
    public static class CenterOnChildExt
    {
        /// <summary>
        /// 显示第Index组：移动列表使该子节点居中(Instant：不用弹簧直接到位；这里总是直接到位)
        /// </summary>
        public static void F_SetShowGroupIndex(this UICenterOnChild Center, int Index, bool Instant)
        {
            Vector3 pos = Center.transform.localPosition;
            // Negating the child's local x puts that child at x 0, while y and z are kept. Given
            // children at x 0, 300 and 600, Index 2 moves the list to x -600.
            Center.transform.localPosition = new Vector3(-Center.transform.GetChild(Index).localPosition.x, pos.y, pos.z);
        }
    }
}

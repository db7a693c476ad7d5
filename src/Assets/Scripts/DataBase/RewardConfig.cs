/*
 * Turns a cell index into that cell's local position on a board centred at (0,0), using the row
 * layout in SlotsMachineDB.
 */
using UnityEngine;

/// <summary>
/// 中奖显示的配置：棋盘上格子的位置
/// </summary>
public class RewardConfig : DataBase
{
    /// <summary>
    /// 格子的位置：格子按列编号(每列的个数为V_IconEachRow)，棋盘以(0,0)为中心，
    /// 每列宽V_RowPexW、高V_RowPexL，列中的格子从上到下等分列高
    /// </summary>
    public Vector3 F_GetPosByIconIndex(int IconIndex)
    {
        SlotsMachineDB slots = m_ControlMgr.m_DBMgr.m_slotsDB;
        int row = slots.F_GetRowNum(IconIndex);
        int first = slots.F_GetRowFirstIndex(row);
        float iconHeight = (float)slots.V_RowPexL / slots.V_IconEachRow[row];
        float x = (row - (slots.V_IconEachRow.Count - 1) / 2f) * slots.V_RowPexW;
        // For example, take three rows of 3 cells, width 100 and height 300, with cell 4 in row 1.
        // Then first is 3, the cell height is 100, x is 0 and y is 150 - 1.5×100 = 0.
        float y = slots.V_RowPexL / 2f - (IconIndex - first + 0.5f) * iconHeight;
        return new Vector3(x, y, 0f);
    }
}

/*
 * Tests for the slots data store that the server controller's DB manager holds. One test loads a
 * play-table resource, feeds spin-result XML to the result callback and checks the parsed icons,
 * lines, special wins and the raised event. Another parses jackpot and dragons strings. The third
 * checks expanding rows on a long-icon machine.
 */
using System.Collections.Generic;
using Xunit;

public class SlotsMachineDBTests : ServerTest
{
    private SlotsMachineDB Slots { get { return m_Ctrl.m_DBMgr.m_slotsDB; } }

    [Fact]
    public void TheMachineReadsItsPlayTableAndAnswersTheSpinResult()
    {
        PutRes("Egypt", "PlayTable", "<root><PlayTable BackGround=\"bg\" BG=\"p1,p2\" End=\"end\" Left=\"l\" Right=\"r\"/></root>");
        Slots.V_NowMission = new MissionDB.MissionInfo { name = "Egypt" };
        // Two rows of three icons each, so the six result icons split into indices 0-2 and 3-5.
        Slots.V_IconEachRow = new List<int> { 3, 3 };
        Listen(EM_GAMEEVENT.slotsResultOk);

        Slots.SlotsResult_CallBack("<result icon=\"5,5,5,2,11,7\"><line id=\"4\" num=\"3\" icon=\"5\" bonus=\"150\" list=\"0,1,2\"/>"
            + "<spec win=\"0,11,1_4_5\"/></result>");

        Assert.Equal("p1,p2", Slots.V_PlayerTable.BG);
        Assert.Equal("end", Slots.V_PlayerTable.End);
        Assert.Equal("11", Slots.F_GetIconByIndex(4));
        Assert.Equal(4, Slots.F_GetLineIdByIndex(0));
        Assert.Equal(3, Slots.F_GetWinIconNumByLine(0));
        Assert.Equal("150", Slots.F_GetLineBonusByIndex(0));
        Assert.Equal(1, Slots.V_SpeWinNum);
        Assert.Equal(11, Slots.F_GetSpeWinIconIdByIndex(0));
        Assert.Equal("1_4_5", Slots.F_GetSpeWinIconPosByIndex(0));
        // Index 4 falls in the second block of three, so its row is 1.
        Assert.Equal(1, Slots.F_GetRowNum(4));
        Assert.Equal(new[] { "slotsResultOk:" }, m_Events);
    }

    [Fact]
    public void JackPotAndDragonsStringsReadGoAndAllInTheirOwnOrder()
    {
        // Records are looked up by their first field (1 and 4), not by position; Go is the second
        // field and All the third.
        Slots.F_SetJackPotMission("1_2_10_500.5_100,4_0_20_9000_250");
        Assert.Equal(2, Slots.F_GetJackPotCount());
        Assert.Equal(2, Slots.F_GetJackPotDataByIndex(1).JackPotGo);
        Assert.Equal(10, Slots.F_GetJackPotDataByIndex(1).JackPotAll);
        Assert.Equal(9000f, Slots.F_GetJackPotDataByIndex(4).JackPotValue);
        // The expected 250 is the second record's fifth field.
        Assert.Equal(250f, Slots.V_JackPotMinBet);

        // Dragons records put All before Go, the reverse of jackpot records; pipes then separate
        // positions, show bonus and bonus.
        Slots.F_SetDragonsMission("1_10_2_1.5|3,7|40|80");
        Assert.Equal(10, Slots.F_GetDragonsDataByIndex(1).DragonsAll);
        Assert.Equal(2, Slots.F_GetDragonsDataByIndex(1).DragonsGo);
        Assert.Equal(new List<int> { 3, 7 }, Slots.V_DragonsPosList);
        Assert.True(Slots.V_DragonsValue);
        Assert.Equal(40f, Slots.V_DragonsShowBonus);
        Assert.Equal(80f, Slots.V_DragonsBonus);

        // With an empty position list the dragons flag is expected to be false.
        Slots.F_SetDragonsMission("1_10_2_1.5||0|0");
        Assert.False(Slots.V_DragonsValue);
    }

    [Fact]
    public void OnALongIconMachineAnExpandingRowShowsOneIconButNotInAFreeSpinWithoutLongIcons()
    {
        Slots.V_NowMission = new MissionDB.MissionInfo { name = "Medusa", SlotsType = new List<string> { "1" } };
        Slots.V_IconEachRow = new List<int> { 3, 3 };
        // Row 1 expands, so its three cells should all show its first icon, "4".
        Slots.ExpandingRowListNext = new List<string> { "1" };
        Slots.SlotsResult_CallBack("<result icon=\"1,2,3,4,5,6\"/>");
        Assert.Equal("4,4,4", string.Join(",", Slots.F_GetIconByIndex(3), Slots.F_GetIconByIndex(4), Slots.F_GetIconByIndex(5)));

        // In a free spin with this flag set, expansion is skipped and cell 4 keeps "5".
        Slots.V_FreeNotLongIcon = "1";
        Slots.V_IsStartFreeSpin = true;
        Slots.SlotsResult_CallBack("<result icon=\"1,2,3,4,5,6\"/>");
        Assert.Equal("5", Slots.F_GetIconByIndex(4));
    }
}

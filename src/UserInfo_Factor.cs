using UnityEngine;

/// <summary>
/// 유저의 실시간 정보 저장 , 대전 종료시에 서버로 전송하여 데이터 갱신
/// </summary>
public class UserInfo_Factor
{
    /// <summary>
    /// 해당 유저가 획득한 특수재료 개수
    /// </summary>
    public int       iCristalCount { get; set; }

    /// <summary>
    /// 해당 유저가 획득한 스타개수
    /// </summary>
    public int       iStarCount { get; set; }

    /// <summary>
    /// 해당 유저가 획득한 강화석
    /// </summary>
    public int       iUpgradeStoneCount { get; set; }

    /// <summary>
    /// 해당 유저가 획득한 게임머니
    /// </summary>
    public int       iGameMoney { get; set; }

    /// <summary>
    /// 해당 유저가 획득한 실드조각
    /// </summary>
    public int       iShieldCount { get; set; }

    /// <summary>
    /// 해당 유저의 제작 포인트
    /// </summary>
    public int       iCraftPoint { get; set; }

    /// <summary>
    /// 해당 유저의 강화 실패 개수
    /// </summary>
    public int       iUpgradefailedCount { get; set; }

    /// <summary>
    /// 해당 유저의 강화 성공 개수
    /// </summary>
    public int       iUpgradeSuccCount { get; set; }
}

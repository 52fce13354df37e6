/// <summary>
/// Holds the player's account, stage and real-time factor data, and looks up the selected character
/// and individual stage records. UserInfo and UserStageInfo must be set before any lookup runs;
/// TestAccountInfo fills UserInfo with fixed test values.
/// </summary>
public class MyInfo
{
    public RS_ClientUser_Info UserInfo { get; set; }
    public RS_ClientStage_Info UserStageInfo { get; set; }
    public UserInfo_Factor UserInfoFactor { get; set; }

    public MyInfo()
    {
    }
    
    /// <summary>
    /// 현재 선택한 아이디로 캐릭터 정보를 가져온다.
    /// </summary>
    /// <returns>함수 실패시 null을 반환</returns>
    public ClientCharInfo GetSelectCharacterInfo()
    {
        // List.Find returns null when no charlist entry has charindex equal to selectcharid.
        return UserInfo.charlist.Find(item => (item.charindex == UserInfo.selectcharid));
    }

    public ExcelData_HeroDataInfo GetSelectHeroExcelDataInfo()
    {
        ExcelData_HeroData charData = ExcelDataManager.Instance.GetExcelData<ExcelData_HeroData>();
        // The hero table is looked up with the same selectcharid as the character list.
        return charData.FindItem(UserInfo.selectcharid);
    }

    public ClientStageInfo GetStageInfo(uint ID)
    {
        // Returns null when no stage record has this ID.
        return UserStageInfo.stageInfo.Find(Info => Info.stageid == ID);
    }

    public void SetStageInfo(ClientStageInfo stageInfo)
    {
        int idx = -1;

        // Replaces the record that has the same stageid, or appends a new one if none exists.
        idx = UserStageInfo.stageInfo.FindIndex(info => info.stageid == stageInfo.stageid);
        if (idx != -1)
            UserStageInfo.stageInfo[idx] = stageInfo;
        else
            UserStageInfo.stageInfo.Add(stageInfo);
    }


    /// <summary>
    /// TIP : 테섭용 임시로 캐릭터 정보 넣은 값 셋
    /// </summary>
    public void TestAccountInfo()
    {
        // Replaces any existing UserInfo. unitlist stays empty and UserStageInfo is not set here.
        UserInfo = new RS_ClientUser_Info();

        UserInfo.selectcharid = 1001001005;
        UserInfo.selectstoneid = 1003001010;
        UserInfo.selectslotid = 1;

        UserInfo.charlist = new System.Collections.Generic.List<ClientCharInfo>();
        UserInfo.stonelist = new System.Collections.Generic.List<ClientCharInfo>();
        UserInfo.unitlist = new System.Collections.Generic.List<ClientCharInfo>();

        UserInfo.charlist.Add(new ClientCharInfo() { charindex = 1001001005, level = 1 });
        UserInfo.stonelist.Add(new ClientCharInfo { charindex = 1003001010 });
    }
}

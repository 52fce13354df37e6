/*
 * Shows the player's result for each of two ranking types and sets an up/down arrow against the
 * last saved result. Awake finds each type's widgets under a child panel named after the
 * eRankingType value. It then calls UpdateRanking and UpateRankingUpDown in that order, because
 * the second reads the _CurrRank, _CurrPercent and _IsCurrPercent arrays the first fills.
 * UpdateRanking places the score either as a place in a top-thirty score table or, failing that,
 * as an interpolated percentile in a percent table, and asks GetNextGoalScore for the goal score.
 * UpateRankingUpDown then writes the current values back into AppInstance game data and saves
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_Rank : MonoBehaviour
{
	//BEST 랭킹 구조체
	private class Ranking
	{
		public UISpriteNumber _UISpriteNumber_Ranking    = null;
		public UISprite       _UISprite_Mark             = null;
		public UISpriteNumber _UISpriteNumber_Percent    = null;
		public UISprite       _UISprite_UpDown           = null;
		public UILabel        _UILabel_NextGoal          = null;
	}
		
	/// <summary>
	/// Indexed by the eRankingType value, 0 or 1; every entry is built in Awake.
	/// </summary>
	private Ranking[] _Ranking = new Ranking[2]; 
	/// <summary>
	/// Place from 1 upward, lower is better; written by UpdateRanking only when the type is shown
	/// as a place.
	/// </summary>
	private int[]     _CurrRank = new int[2];
	/// <summary>
	/// Percentile, lower is better; 0.1 marks a score at or above the percent table's best row.
	/// </summary>
	private float[]   _CurrPercent = new float[2];
	
	/// <summary>
	/// Chooses which array UpateRankingUpDown compares. For each type only one of _CurrRank and
	/// _CurrPercent is written; the other keeps its default 0, which is still saved as the previous
	/// value.
	/// </summary>
	private bool[] _IsCurrPercent = new bool[2];
	// Use this for initialization
	void Awake () 
	{
		string FindName = string.Empty;
		
		
		for(int i=0;i<2;i++)
		{
			// Every widget below is searched for under this per-type panel, so both panels need
			// the same child names apart from the type part of the Number_ names.
			GameObject Panel_Rank_RankType = Helper.FindChildGameObject(gameObject, ((eRankingType)i).ToString());
			GameObject FindObj = null;
			_Ranking[i] = new Ranking();
			//Ranking 구하기
			
			FindName = string.Format("Number_{0}_Ranking", ((eRankingType)i).ToString());
			FindObj = Helper.FindChildGameObject(Panel_Rank_RankType, FindName);
			_Ranking[i]._UISpriteNumber_Ranking = FindObj.GetComponent<UISpriteNumber>();
			
			GameObject FindObj_Mark = Helper.FindChildGameObject(Panel_Rank_RankType, "Ranking_Mark");
			_Ranking[i]._UISprite_Mark = FindObj_Mark.GetComponent<UISprite>();
			
			//Percent 구하기
			FindName = string.Format("Number_{0}_Percent", ((eRankingType)i).ToString());
			FindObj = Helper.FindChildGameObject(Panel_Rank_RankType, FindName);
			_Ranking[i]._UISpriteNumber_Percent = FindObj.GetComponent<UISpriteNumber>();
			
			//UpDown 구하기
			FindObj = Helper.FindChildGameObject(Panel_Rank_RankType, "UpDown");
			_Ranking[i]._UISprite_UpDown = FindObj.GetComponent<UISprite>();
			
			//Next_Goal
			FindObj = Helper.FindChildGameObject(Panel_Rank_RankType, "Next_Goal");
			_Ranking[i]._UILabel_NextGoal = FindObj.GetComponent<UILabel>();

			// Both numbers start hidden; UpdateRanking turns on only the one that applies.
			_Ranking[i]._UISpriteNumber_Ranking.gameObject.SetActive(false);
			_Ranking[i]._UISpriteNumber_Percent.gameObject.SetActive(false);
		}
		
		// The handler is passed by its name as a string, so it names OnButtonClick_X below.
		NGUI_Helper.SetCallback_UIButton(gameObject,"Button_X",       this, "OnButtonClick_X");
			
		// Order matters: UpateRankingUpDown compares the values UpdateRanking stores.
		UpdateRanking();
		UpateRankingUpDown();
	}
	
	void UpdateRanking()
	{
		for(int i=0;i<2;i++)
		{
			int CurrScore = AppInstance.Instance._GameData._InGameResult_Scores[i];
			
			// 상위 30위 안에 드는 지 체크
			int ThirtyRankChecker = -1;
			
			// The table is keyed by place index from 0, highest score first; a score at or above
			// entry 0 is first place.
			if(AppInstance.Instance._ServerData._ThirtyRankingTables[i].Count != 0 
				&& AppInstance.Instance._ServerData._ThirtyRankingTables[i].ContainsKey(0) == true
				&& AppInstance.Instance._ServerData._ThirtyRankingTables[i][0] <= CurrScore)
			{
				ThirtyRankChecker = 1; 
			}
			
			// A later matching r overwrites an earlier one. A score below the last entry matches
			// no pair and leaves -1, which sends it to the percentile branch.
			for(int r = 0; r < AppInstance.Instance._ServerData._ThirtyRankingTables[i].Count; r++)
        	{
            	// Entry r (place r+1) holds a higher score than entry r+1, so a score between them
            	// places at r+2; a score equal to entry r+1 ties with it and takes its place.
            	if(AppInstance.Instance._ServerData._ThirtyRankingTables[i].ContainsKey(r) == true
				   && AppInstance.Instance._ServerData._ThirtyRankingTables[i].ContainsKey(r+1) == true
				   && AppInstance.Instance._ServerData._ThirtyRankingTables[i][r] > CurrScore
				   && AppInstance.Instance._ServerData._ThirtyRankingTables[i][r+1] <= CurrScore)
			   	{
					ThirtyRankChecker = r + 2;
				}
        	}
			
			if(ThirtyRankChecker != -1)
			{	
				//Ranking 등수 설정
				_Ranking[i]._UISpriteNumber_Ranking.gameObject.SetActive(true);
				_Ranking[i]._UISpriteNumber_Ranking.number = ThirtyRankChecker;     
				
				string Postfix = string.Empty;
				// Type 1 uses a second set of suffix sprites whose names end in -.
				if(i == 1)
					Postfix = "-";
				
				// Only places 1, 2 and 3 get their own suffix; every other place uses th.
				switch(ThirtyRankChecker)
				{
				case 1:
					_Ranking[i]._UISprite_Mark.spriteName = "st"+Postfix;
					break;
				case 2:
					_Ranking[i]._UISprite_Mark.spriteName = "nd"+Postfix;
					break;
				case 3:
					_Ranking[i]._UISprite_Mark.spriteName = "rd"+Postfix;
					break;
				default:
					_Ranking[i]._UISprite_Mark.spriteName = "th"+Postfix;
					break;
				}
				
				// First place has no higher place to aim for, so the goal text is hidden.
				if(ThirtyRankChecker == 1)
				{
					_Ranking[i]._UILabel_NextGoal.gameObject.SetActive(false);
				}
				else
				{
					string Postfix_UILabel = "TH";
					// The suffix is for the place one above, e.g. place 4 aims for 3 with rd.
					switch(ThirtyRankChecker-1)
					{
					case 1:
						Postfix_UILabel = "st";
						break;
					case 2:
						Postfix_UILabel = "nd";
						break;
					case 3:
						Postfix_UILabel = "rd";
						break;
					default:
						Postfix_UILabel = "TH";
						break;
					}
					
					// Index rank-2 is the entry one place up: for place 3 this reads entry 1, the
					// score held at place 2, giving text like If 400 KP, You are Top 2 nd.
					int NextScore = AppInstance.Instance._ServerData._ThirtyRankingTables[i][ThirtyRankChecker-2];
					
					_Ranking[i]._UILabel_NextGoal.gameObject.SetActive(true);
					_Ranking[i]._UILabel_NextGoal.text = string.Format("If {0} KP, \n You are Top {1} {2}",
						                                               NextScore, ThirtyRankChecker-1, Postfix_UILabel);
				}
				
				_CurrRank[i] = ThirtyRankChecker;
				
				_IsCurrPercent[i] = false;
			}
			else
			{
				//30위 안에 못드니, 100명중 몇프로 이냐
				float FindPercent = -1f;
				
				// Same top check on the percent table: a score at or above row 0 gets 0.1 percent.
				if(AppInstance.Instance._ServerData._RankingTables[i].Count != 0 
					&& AppInstance.Instance._ServerData._RankingTables[i].ContainsKey(0) == true
					&& AppInstance.Instance._ServerData._RankingTables[i][0]._Score <= CurrScore)
				{
					FindPercent = 0.1f; // 현재 얻은점수가 최대 점수 이상이라 상위 0%점수보다 높네   
				}
				
				// Finds the row pair whose scores bracket the score and interpolates linearly
				// between their percents.
				for(int r = 0; r < AppInstance.Instance._ServerData._RankingTables[i].Count; r++)
        		{
            		if(AppInstance.Instance._ServerData._RankingTables[i].ContainsKey(r) == true
					   	&& AppInstance.Instance._ServerData._RankingTables[i].ContainsKey(r+1) == true)
				   	{
						int ClosedScore = AppInstance.Instance._ServerData._RankingTables[i][r]._Score;
						int NextScore   = AppInstance.Instance._ServerData._RankingTables[i][r+1]._Score;				
						
						float ClosedPercent = AppInstance.Instance._ServerData._RankingTables[i][r]._Percent;
						float NextPercent   = AppInstance.Instance._ServerData._RankingTables[i][r+1]._Percent;
						
						if(ClosedScore > CurrScore && NextScore <= CurrScore)
						{
							// Example: rows 1000 at 5 percent and 800 at 10 percent with a score
							// of 900 give PassRate 0.5, a percent gap of 5, and FindPercent 10 -
							// 2.5 = 7.5.
							int TotalGap    = ClosedScore-NextScore;   
							int SubGap      = CurrScore-NextScore;
							float PassRate  = SubGap/(float)TotalGap;
							
							float TotalPercentGap = NextPercent-ClosedPercent;
							
							FindPercent = NextPercent-(PassRate*TotalPercentGap);	
						}
					}
				}	
					
				if(FindPercent != -1f)
				{
					_Ranking[i]._UISpriteNumber_Percent.gameObject.SetActive(true);
					// Below 1 percent the fraction is shown with numberf and tighter digit
					// spacing; from 1 upward only the integer part is shown.
					if(FindPercent < 1)
					{		
						// 1% 내부		
						_Ranking[i]._UISpriteNumber_Percent.numberf = FindPercent;
						_Ranking[i]._UISpriteNumber_Percent.mChangeSpacing = -14;
						// 다음 달성점수 구하기
						int NextGoalScore = GetNextGoalScore(AppInstance.Instance._ServerData._RankingTables[i],
						                                     AppInstance.Instance._GameData._InGameResult_Scores[i],
						                                     true,
						                                     FindPercent);
						
						_Ranking[i]._UILabel_NextGoal.gameObject.SetActive(true);
						// The goal is one tenth better, e.g. 0.5 shows Top 0.4 %, matching the
						// tenth step GetNextGoalScore adds.
						_Ranking[i]._UILabel_NextGoal.text = string.Format("If {0} KP, \n You are Top {1:F1} %",
						                                                     NextGoalScore, (FindPercent-0.1f));
						
					}
					else
					{
						// 1% 이상
						_Ranking[i]._UISpriteNumber_Percent.number = (int)FindPercent;
						// 다음 달성점수 구하기
						int NextGoalScore = GetNextGoalScore(AppInstance.Instance._ServerData._RankingTables[i],
						                                     AppInstance.Instance._GameData._InGameResult_Scores[i],
						                                     false,
						                                     FindPercent);
						
						_Ranking[i]._UILabel_NextGoal.gameObject.SetActive(true);
						// One whole percent better, truncated: 7.5 shows 7 on the sprite and Top 6
						// % here.
						_Ranking[i]._UILabel_NextGoal.text = string.Format("If {0} KP, \n You are Top {1} %",
						                                                     NextGoalScore, (int)(FindPercent-1f));
					}
					_CurrPercent[i] = FindPercent;
					
					_IsCurrPercent[i] = true;
				}
				else
				{
					//상위 100% 점수 획득
					_Ranking[i]._UISpriteNumber_Percent.gameObject.SetActive(true);
					// No table interval holds the score, so it is treated as the bottom 100%; the
					// label shows the goal score for Top 99 %.
					_Ranking[i]._UISpriteNumber_Percent.number = 100;
					
					// Ranking 100 selects the pair whose lower row reaches 100 percent.
					int NextGoalScore = GetNextGoalScore(AppInstance.Instance._ServerData._RankingTables[i],
						                                AppInstance.Instance._GameData._InGameResult_Scores[i],
						                                false,
						                                100);
					
					_Ranking[i]._UILabel_NextGoal.gameObject.SetActive(true);
					_Ranking[i]._UILabel_NextGoal.text = string.Format("If {0} KP, \n You are Top {1} %",
						                                               NextGoalScore, (int)(99));
					_CurrPercent[i] = 100;
					
					_IsCurrPercent[i] = true;
				}
			}
		}
	}
	
	//다음 달성점수 구하는 함수
	int GetNextGoalScore(Dictionary<int,ServerData.RankingData> RankingDataTable,int Score,bool OnePercentInside,float Ranking)
	{
		// Walks adjacent row pairs for the one with Curr._Percent < Ranking <= Next._Percent. It
		// returns the score that interpolation between them maps to a percent one step better than
		// Ranking: one tenth when OnePercentInside is true, one whole percent otherwise.
		ServerData.RankingData CurrRankingData;
		ServerData.RankingData NextRankingData;
		
		for(int i = 0; i < RankingDataTable.Count; i++)
        {
			if(i < RankingDataTable.Count-1)
			{
				CurrRankingData = RankingDataTable[i];
				NextRankingData = RankingDataTable[i+1];
				
				if(CurrRankingData._Percent< Ranking 
					&& NextRankingData._Percent >= Ranking)
				{
					int Diff_Score = CurrRankingData._Score - NextRankingData._Score;
					
					if(OnePercentInside == true)
					{
						// 1프로 안에 들어가 있는 경우
						float Diff_Percent = NextRankingData._Percent - CurrRankingData._Percent;
						
						// Example: rows 2000 at 0.2 and 1400 at 0.8 with Ranking 0.5 give 600/6 =
						// 100 points per tenth and Remain_Percent 4, for about 1800, the score for
						// 0.4 percent.
						int Percent_Score = (int)(Diff_Score/(Diff_Percent*10));
						
						// In tenths, and one tenth better than the current percent.
						float Remain_Percent = (NextRankingData._Percent - Ranking) * 10 + 1;
						
						// Remaining tenths times points per tenth plus the lower row's score gives
						// the score for that percent. It returns 0 when no pair matches.
						return (int)((Percent_Score * Remain_Percent) + NextRankingData._Score);
					}
					else
					{
						//1%바깥 1%이상인 경우
						float Diff_Percent = NextRankingData._Percent - CurrRankingData._Percent;
						
						// Score per whole percent, from the exact percent gap, so rows under one
						// percent apart divide too.
						int Percent_Score = (int)(Diff_Score/Diff_Percent);
						
						// Example: rows 1000 at 5 and 800 at 10 with Ranking 7.5 give 40 points
						// per percent and Remain_Percent 3.5, returning 940, the score that maps
						// to 6.5 percent.
						float Remain_Percent = NextRankingData._Percent - Ranking + 1;
						
						return (int)((Percent_Score * Remain_Percent) + NextRankingData._Score);
					}
				}
			}
        }
		
		return 0;
	}

	void UpateRankingUpDown()
	{
		// A change from percentile to place shows UP, and from place to percentile shows Down.
		// Within the same kind a smaller value is better, and an equal value hides the arrow.
		for(int i=0;i<2;i++)
		{
			//pre 순위와 현재 순위를 서로 비교하여 동종 ui타입인 경우에는  
			//현재 ui에 적용시킨다.
			// pre 순위와 현재 순위를 비교하여 이종 ui타입인 경우에는   
			// 30위권 진입했느냐 안했느냐 비교해서 상위30위권 노출시킨다.
			
			if(_IsCurrPercent[i] == false && AppInstance.Instance._GameData._IsPrevPercent[i] == true) // 등수 구간을 기록했다.
			{
				//이전 타입이 다른 타입(카운트 백분율)인 것이다
				_Ranking[i]._UISprite_UpDown.spriteName = "UP";
			}
			else if(_IsCurrPercent[i] == true && AppInstance.Instance._GameData._IsPrevPercent[i] == false) //백분율을 기록했다.
			{
				// 이전 타입이 다른 타입(상대적인 순위) 인것이다
				_Ranking[i]._UISprite_UpDown.spriteName = "Down";
			}
			else if(_IsCurrPercent[i] == AppInstance.Instance._GameData._IsPrevPercent[i])
			{
				// 이전 타입이 동종 타입을 인것이다.
				
				if(_IsCurrPercent[i] == true) //퍼센티지를 사용하는경우
				{
					if(_CurrPercent[i] < AppInstance.Instance._GameData._PrevPercent[i])
					{
						_Ranking[i]._UISprite_UpDown.spriteName = "UP";
					}
					else if(_CurrPercent[i] > AppInstance.Instance._GameData._PrevPercent[i])
					{
						_Ranking[i]._UISprite_UpDown.spriteName = "Down";
					}
					else
					{
						_Ranking[i]._UISprite_UpDown.gameObject.SetActive(false);
					}	
				}
				else 							//등수를 사용하는경우
				{
					if(_CurrRank[i] < AppInstance.Instance._GameData._PrevRank[i])
					{
						_Ranking[i]._UISprite_UpDown.spriteName = "UP";
					}
					else if(_CurrRank[i] > AppInstance.Instance._GameData._PrevRank[i])
					{
						_Ranking[i]._UISprite_UpDown.spriteName = "Down";
					}	
					else
					{
						_Ranking[i]._UISprite_UpDown.gameObject.SetActive(false);
					}
				}
			}
			
			// The current values become the previous ones for the next rank screen; game data is
			// saved once per type.
			AppInstance.Instance._GameData._PrevRank[i]       = _CurrRank[i];
			AppInstance.Instance._GameData._PrevPercent[i]    = _CurrPercent[i];
			AppInstance.Instance._GameData._IsPrevPercent[i]  = _IsCurrPercent[i];
			
			AppInstance.Instance._GameData.Save();
		}
	}
	
	public void OnButtonClick_X()
	{		
		// Removes the rank panel through the GUI manager.
		AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.Rank);
	}		
}

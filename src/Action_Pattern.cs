/*
 * Plays a sequence of animations for a character. Each Action_PatternInfo entry names an animation
 * type, and OnAnimationsPlay starts the first entry. Every non-looping entry registers
 * NextAnimPlay as the character's completion callback, so finishing one entry starts the next.
 * _CurrAnimReverseIndex counts the entries still to play and is shared by those two methods. When
 * it runs out, both the character and the subclass hook are told the pattern is done. A looping
 * entry never registers the callback, so the chain stops there.
 */
using UnityEngine;
using System.Collections.Generic;

public class Action_PatternInfo
{
	public string _AnimType = string.Empty;
	public string _AnimName = string.Empty;
	public bool _IsLoop = false;

	public float _AnimTime = 0.0f;

	public bool _IsAttack = false;
}


public class Action_Pattern
{
	protected ExcelData_AnimData _ExcelData_AnimData;
	protected Character _Character;

	/// <summary>
	/// Number of entries not yet finished. It is set to the list count on start and decremented by
	/// NextAnimPlay, and the index of the next entry is Count minus this value. With 3 entries,
	/// after the first finishes it is 2, so entry 1 plays.
	/// </summary>
	protected int _CurrAnimReverseIndex = 0;
	protected eActionPatternType _PrevActionPatternType = eActionPatternType.eActionPattern_Idle;

	protected List<GameEvent_GameEffect> _GameEvent_GameEffectList = new List<GameEvent_GameEffect> ();

	/// <summary>
	/// Pattern type paired with its ordered entries. The key is what GetActionPatternType reports
	/// and what the completion hooks receive.
	/// </summary>
	protected KeyValuePair<eActionPatternType, List<Action_PatternInfo>> _ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(eActionPatternType.eActionPattern_Idle, new List<Action_PatternInfo>());

	public virtual void Update()
	{
	}
	
	public virtual void SetCharacter(Character character)
	{
		_Character = character;
	}
	
	public virtual eActionPatternType GetActionPatternType()
	{
		return _ActionPattern.Key;
	}
	
	public void AddGameEvent_GameEffect(GameEvent_GameEffect gameEffect)
	{
		// Duplicates are ignored, so each effect is held once.
		if (false == _GameEvent_GameEffectList.Contains (gameEffect)) {
			_GameEvent_GameEffectList.Add (gameEffect);
		}
	}
	
	public int GetNumGameEvent_GameEffect()
	{
		return _GameEvent_GameEffectList.Count;
	}
	
	public GameEvent_GameEffect GetGameEvent_GameEffect_byIndex(int Index)
	{
		return _GameEvent_GameEffectList [Index];
	}
	
	public void RemoveGameEvent_GameEffect(GameEvent_GameEffect gameEffect)
	{
		if (true == _GameEvent_GameEffectList.Contains (gameEffect)) {
			_GameEvent_GameEffectList.Remove (gameEffect);
		}
	}
	
	protected void OnAnimationsPlay()
	{
		// With an empty list this is 0, so nothing plays and no completion is reported.
		_CurrAnimReverseIndex = _ActionPattern.Value.Count;
		if (_ActionPattern.Value.Count >= 1) {
			Action_PatternInfo patternInfo = _ActionPattern.Value [0];

			// Only the first entry keeps a name that is already set; NextAnimPlay picks a fresh
			// name for every later entry each time it plays.
			if (string.Empty == patternInfo._AnimName) {
				patternInfo._AnimName = GetAnimation (patternInfo._AnimType);
			}

			if (string.Empty != patternInfo._AnimName) {
				// The callback is registered before AnimPlay so that the end of this clip advances
				// the chain.
				if (false == patternInfo._IsLoop)
					_Character.SetCallback_AnimComplete (NextAnimPlay);

				_Character.AnimPlay (patternInfo._AnimName, patternInfo._IsLoop);

				patternInfo._AnimTime = _Character.GetAnimTime (patternInfo._AnimName);
			}
		}
	}

	protected virtual void OnDone_OneAnimation(int AnimIndex)
	{

	}

	protected virtual void OnDone_AnimPattern(eActionPatternType eType)
	{
	}
	
	public void NextAnimPlay(Character character, string animName)
	{
		_CurrAnimReverseIndex--;

		// Reaching 0 means the last entry has finished. -1 also ends the pattern instead of
		// reaching the index branch, where Count - (-1) would be past the end of the list.
		if (0 == _CurrAnimReverseIndex || -1 == _CurrAnimReverseIndex) {
			eActionPatternType type = _ActionPattern.Key;

			_Character.OnDone_AnimPattern(type);
			OnDone_AnimPattern(type);
		} else {
			// Example: with 3 entries and the counter now at 1, the index is 3 - 1 = 2, the last
			// entry.
			Action_PatternInfo patternInfo = _ActionPattern.Value [_ActionPattern.Value.Count - _CurrAnimReverseIndex];
			patternInfo._AnimName = GetAnimation (patternInfo._AnimType);


			if (false == patternInfo._IsLoop)
				_Character.SetCallback_AnimComplete (NextAnimPlay);

			_Character.AnimPlay (patternInfo._AnimName, patternInfo._IsLoop);
			
			patternInfo._AnimTime = _Character.GetAnimTime (patternInfo._AnimName);


			// Passes the index of the entry that just finished. With 3 entries and the counter at
			// 1, that is 3 - (1 + 1) = 1.
			OnDone_OneAnimation(_ActionPattern.Value.Count - (_CurrAnimReverseIndex + 1));
		}
	}

	public eActionPatternType GetPrevActionPattern()
	{
		return _PrevActionPatternType;
	}

	public string GetAnimation(string AnimType)
	{
		List<string> AnimName = new List<string> ();

		int NumAnim = _ExcelData_AnimData.GetNumAnimInfo ();
		for (int i = 0; i < NumAnim; ++i) {
			ExcelData_AnimDataInfo info = _ExcelData_AnimData.GetAnimInfo_byIndex(i);
			if (AnimType == info._AnimType) {
				AnimName.Add(info._AnimName);
			}
		}

		if (0 != AnimName.Count) {
			// The int overload of Random.Range excludes the upper bound, so any matching name can
			// be chosen. With no matches an empty string is returned, and OnAnimationsPlay then
			// skips playback.
			int RandomIndex = Random.Range (0, AnimName.Count);
			return AnimName [RandomIndex];
		}
		
		return string.Empty;
	}

	public float CurrentActionEntirePlayTime()
	{
		// Sums the clip lengths for the names currently stored on each entry. An entry that has
		// not been resolved yet contributes GetAnimTime of its empty name.
		float EntireTime = 0.0f;
		foreach (Action_PatternInfo info in _ActionPattern.Value) {
			string AnimName = info._AnimName;
			EntireTime += _Character.GetAnimTime(AnimName);
		}

		return EntireTime;
	}

};

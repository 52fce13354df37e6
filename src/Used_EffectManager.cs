using System.Collections.Generic;

/// <summary>
/// Builds and ticks the table-driven effects, and answers which effect is active. An effect stays
/// here, on or off, until RemoveEffect or RemoveEffectAll.
/// </summary>
public class Used_EffectManager
{
	private List<Used_Effect>		_Used_EffectList		= new List<Used_Effect>();

	public Used_EffectManager()
	{
	}

	/// <summary>
	/// A missing row gives null. The effect waits for ActiveEffect(true).
	/// </summary>
	public Used_Effect	Used_Effect(Character Agent, List<Character> TargetList, ExcelData_EffectDataInfo EffectDataInfo)
	{
		if (EffectDataInfo == null)
		{
			return null;
		}

		Used_Effect usedEffect = new Used_Effect();
		usedEffect.SetEffectInfo(Agent, TargetList, EffectDataInfo);
		_Used_EffectList.Add(usedEffect);

		return usedEffect;
	}

	/// <summary>
	/// The row of the first active effect whose agent is of this character type and whose type and
	/// target match; ApplyType None matches any result type.
	/// </summary>
	public ExcelData_EffectDataInfo	IsEffectActive(eCharacterType CharacterType, eGameEffectType EffectType, eGameEffectTarget EffectTarget, eGameEffectApplyType ApplyType)
	{
		foreach (Used_Effect usedEffect in _Used_EffectList)
		{
			Character agent = usedEffect.GetCharacter_Agent();
			if (agent != null && agent.GetCharacterType() == CharacterType && IsMatch(usedEffect, EffectType, EffectTarget, ApplyType))
			{
				return usedEffect.GetEffectDataInfo();
			}
		}

		return null;
	}

	/// <summary>
	/// Same, for the effects of this one character.
	/// </summary>
	public ExcelData_EffectDataInfo	IsEffectActive(Character Agent, eGameEffectType EffectType, eGameEffectTarget EffectTarget, eGameEffectApplyType ApplyType)
	{
		foreach (Used_Effect usedEffect in _Used_EffectList)
		{
			if (usedEffect.GetCharacter_Agent() == Agent && IsMatch(usedEffect, EffectType, EffectTarget, ApplyType))
			{
				return usedEffect.GetEffectDataInfo();
			}
		}

		return null;
	}

	private bool		IsMatch(Used_Effect usedEffect, eGameEffectType EffectType, eGameEffectTarget EffectTarget, eGameEffectApplyType ApplyType)
	{
		ExcelData_EffectDataInfo info = usedEffect.GetEffectDataInfo();
		return usedEffect.IsActiveEffect() &&
			info._eGameEffectType == EffectType &&
			info._eGameEffectTarget == EffectTarget &&
			(ApplyType == eGameEffectApplyType.None || info._eGameEffectCalcuResultType == ApplyType);
	}

	/// <summary>
	/// Switches the effect off (an effect that had appeared is erased) and forgets it.
	/// </summary>
	public void			RemoveEffect(Used_Effect usedEffect)
	{
		if (usedEffect != null && _Used_EffectList.Remove(usedEffect))
		{
			if (usedEffect.IsActiveEffect())
			{
				usedEffect.ActiveEffect(false);
			}
			usedEffect.OnDestroy();
		}
	}

	/// <summary>
	/// For a scene change: forgets every effect without erasing, since the characters go too.
	/// </summary>
	public void			RemoveEffectAll()
	{
		foreach (Used_Effect usedEffect in _Used_EffectList)
		{
			usedEffect.OnDestroy();
		}
		_Used_EffectList.Clear();
	}

	public void			Update()
	{
		// An effect may start events that kill its agent, whose effects are then removed.
		Used_Effect[] usedEffects = _Used_EffectList.ToArray();
		foreach (Used_Effect usedEffect in usedEffects)
		{
			if (_Used_EffectList.Contains(usedEffect))
			{
				usedEffect.Update();
			}
		}
	}
}

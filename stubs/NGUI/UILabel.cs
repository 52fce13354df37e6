// Replacement for NGUI's UILabel, written for this project from its callers: text. Described as
// `label "text"`.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			string v = value ?? "";
			if (mText != v) { mText = v; mChanged = true; }
		}
	}

	public override string Describe()
	{
		if (!enabled) return null;
		return "label \"" + mText.Replace("\n", "\\n") + "\"" + Visibility();
	}
}

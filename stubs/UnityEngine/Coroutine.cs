// Stand-in for the Unity engine (UnityEngine) written for this project: Coroutine and the yield
// instructions (WaitForSeconds in scaled time, WaitForEndOfFrame).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour Owner;
		internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
		internal object Wait;
		internal float WaitUntil;
		internal bool WaitEndOfFrame;
		internal int YieldFrame;
		internal bool Done;
	}

	public sealed class WaitForSeconds
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }
}

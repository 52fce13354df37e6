/*
 * Throttles periodic work. Check returns true at most once per interval, measured from the last
 * true result, and stores the elapsed seconds in CheckTick. The first call fires at once, since
 * the last time starts at 0.
 */
using System;

namespace Util
{
	public class Clock
	{
		private long _lastCheckedTimeMs;
		private int _randomOffset;

		public Clock() {}
		
		// timeTick
		public float CheckTick { get; set; }

		// interval_ms밀리초 마다 true. 시계바늘 채근
		public bool Check(long intervalTimeMs, int randomOffset = 0)
		{
			long nowMs = TimeHelper.ToTimeMs();
			long elapsedMs = nowMs - (_lastCheckedTimeMs + _randomOffset);
			if( elapsedMs >= intervalTimeMs )
			{
				// 현재 클럭사이클에서 tick
				CheckTick = elapsedMs * 0.001f;

				_lastCheckedTimeMs = nowMs;
				// Next(randomOffset) adds 0 to randomOffset−1 extra milliseconds before the next
				// firing.
				_randomOffset = randomOffset > 0 ?
								new System.Random( (int)DateTime.Now.Ticks ).Next( randomOffset ) 
								:
								0;
				return true;
			}

			return false;
		}
	}
}

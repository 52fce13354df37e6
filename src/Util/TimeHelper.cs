/*
 * Converts between UTC DateTime values and whole milliseconds or seconds since the Unix epoch.
 */
using System;

namespace Util
{
	public class TimeHelper
	{
		public static DateTime ToTime()
		{
			return DateTime.UtcNow;
		}
		
		public static DateTime GetEpochTime()
		{
			return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		}
		
		public static Int64 ToTimeMs( DateTime dateTime )
		{
			DateTime time = GetEpochTime();

			// Convert.ToInt64 rounds to nearest with ties to even, so 1500.5 ms gives 1500.
			// DateTime subtraction ignores Kind, so a local-time argument is measured as if it
			// were UTC.
			return Convert.ToInt64( ( dateTime - time ).TotalMilliseconds );
		}

		public static Int64 ToTimeSecond( DateTime dateTime )
		{
			DateTime time = GetEpochTime();

			return Convert.ToInt64( ( dateTime - time ).TotalSeconds );
		}

		// 현재 시간 millisecond
		public static Int64 ToTimeMs()
		{	
			return ToTimeMs(ToTime());
		}

		// 현재 시간 second
		public static Int64 ToTimeSecond()
		{
			return ToTimeSecond(ToTime());
		}
		
		// millisecond -> DateTime
		public static DateTime ToDateTimeFromMs(Int64 milliseconds)
		{
			return GetEpochTime().AddMilliseconds(milliseconds);
		}

		// seconds -> DateTime
		public static DateTime ToDateTimeFromSeconds(Int32 seconds)
		{
			return GetEpochTime().AddSeconds(seconds);
		}
	}
}

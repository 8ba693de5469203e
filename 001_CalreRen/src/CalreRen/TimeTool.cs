/*
 * Supplies the current time together with an empty message, and a test on a date's year, month and
 * day of year.
 */
using Autodesk.Revit.Attributes;
using System;
using System.Runtime.CompilerServices;
namespace CalreRen
{
	public class TimeTool
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DateTime GetBeijingTime(out string msg)
		{
			msg = string.Empty;
			DateTime result = DateTime.Now;
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isInvalidDate(DateTime dt)
		{
			// Each field is tested separately, not as one date.
			return dt.Year >= 2019 && dt.Month >= 2 && dt.DayOfYear > 2;
		}
	}
}

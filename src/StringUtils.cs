/*
 * Formats a TimeSpan as mm:ss, or hh:mm:ss from one hour up. Days are dropped, so 25 hours shows
 * as 01:00:00.
 */
using System;

public class StringUtils {
    public static string FormatTimeSpan(TimeSpan span) {
        if (span.Hours > 0) {
            return string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
        }

        return string.Format("{0:00}:{1:00}", span.Minutes, span.Seconds);
    }
}

/*
 * Formats a match minute as an ordinal for the session language: English suffixes when the
 * language is English and Dutch suffixes for every other language, optionally followed by the word
 * for minute.
 */
using VelmeRex.Core.Infrastructure;

namespace VelmeRex.Core.Converters
{
  public static class MinutesConverter
  {
    /// <summary>
    /// shortMin drops the word but keeps the trailing space, e.g. 21 gives "21st ". Minute 0 gives
    /// "-" in both languages.
    /// </summary>
    public static string GetFormattedMinute(int minute, bool shortMin = false)
    {
      string min;
      if (shortMin)
      {
        min = string.Empty;
      }
      else
      {
        min = (Session.Instance.Language == Language.English ? "minute" : "minuut");
      }

      if (Session.Instance.Language == Language.English)
      {
        if (minute == 0)
        {
          return "-";
        }
        if (minute == 1)
        { 
          return string.Empty + minute + "st " + min;
        }
        if (minute == 2)
        {
          return string.Empty + minute + "nd " + min;
        }
        if (minute == 3)
        {
          return string.Empty + minute + "rd " + min;
        }
        else
        {
          string st = string.Empty + minute;
          // 11 to 13 in each hundred take "th" before the last-digit rule, so 12 gives "12th" and
          // 112 gives "112th", while 21 gives "21st" and 103 gives "103rd".
          if (minute % 100 >= 11 && minute % 100 <= 13)
          {
            return string.Empty + minute + "th " + min;
          }
          if (st[st.Length - 1] == '1')
          {
            return string.Empty + minute + "st " + min;
          }
          if (st[st.Length - 1] == '2')
          {
            return string.Empty + minute + "nd " + min;
          }
          if (st[st.Length - 1] == '3')
          {
            return string.Empty + minute + "rd " + min;
          }
          return string.Empty + minute + "th " + min;
        }
      }
      else
      {
        if (minute == 0)
        {
          return "-";
        }
        if (minute == 1)
        {
          return string.Empty + minute + "ste " + min;
        }
        // 1 and 20 to 101 take "ste", 2 to 19 and 102 to 119 take "de", and 120 upward as well as
        // negative values take "ste".
        if (minute > 1 && minute < 20)
        {
          return string.Empty + minute + "de " + min;
        }
        if (minute > 19 && minute < 102)
        {
          return string.Empty + minute + "ste " + min;
        }
        if (minute > 101 && minute < 120)
        {
          return string.Empty + minute + "de " + min;
        }
        return string.Empty + minute + "ste " + min;
      }
    }
  }
}

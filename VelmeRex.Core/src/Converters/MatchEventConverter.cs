/*
 * Turns stored match events into display text using localized strings from the text service.
 * FormattedDescription chooses the wording by event type and, for several types, unpacks a
 * pipe-separated PayLoad whose field count depends on the type. FormattedWeather builds the
 * weather line that FormattedDescription uses, and FormattedGoalDescription and
 * FormattedCardDescription give shorter minute-prefixed lines for goals and cards. The single
 * shared instance resolves the text service on first access, so it must not be touched before
 * services are registered at startup.
 */
using System.Globalization;
using Cirrious.CrossCore;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.Services.TeamService;

namespace VelmeRex.Core.Converters
{
  public class MatchEventConverter
  {
    private static MatchEventConverter _instance;

    private ITextService _textService;

    public static MatchEventConverter Instance
    {
      // The text service is resolved once and kept for the life of the instance.
      get { return _instance ?? (_instance = new MatchEventConverter { _textService = Mvx.Resolve<ITextService>() }); }
    }

    /// <summary>
    /// Returns the full sentence for one event. Types with a time append the event's clock time as
    /// HH:mm in parentheses, e.g. a time stop at 14:05 gives the localized text followed by "
    /// (14:05)". Any type not listed yields "NOK".
    /// </summary>
    public string FormattedDescription(MatchEvent matchEvent)
    {
      switch (matchEvent.Type)
      {
        case MatchEventType.FirstHalfStarted:
          return _textService.GetLocalizedText("matchevent_first_half_started") + " (" + matchEvent.DateTime.ToString("HH:mm") + ")";
        case MatchEventType.SecondHalfStarted:
          return _textService.GetLocalizedText("matchevent_second_half_started") + " (" + matchEvent.DateTime.ToString("HH:mm") + ")";
        case MatchEventType.GoalAhead:
        case MatchEventType.GoalAgainst:
          // Goal payloads are expected as three fields: goal type, a second field this method does
          // not read, and the scorer's name. Any other field count falls back to the plain goal
          // text.
          string[] p = matchEvent.PayLoad.Split('|');
          if (p.Length == 3)
          {
            string text;
            if (matchEvent.Type == MatchEventType.GoalAhead)
            {
              text = _textService.GetLocalizedText("matchevent_goal_ahead") + " ";
            }
            else
            {
              text = _textService.GetLocalizedText("matchevent_goal_against") + " ";
            }

            // Goal type "1" adds the penalty-corner wording and "2" a penalty wording that depends
            // on the configured sport; any other value adds nothing, so the scorer follows the
            // ahead/against text directly. Example: "2||A" for a goal ahead gives the ahead text,
            // the penalty text, then "A".
            switch (p[0])
            {
              case "1":
                text = text + _textService.GetLocalizedText("matchevent_goaltype_penaltycorner") + " ";
                break;
              case "2":
                if (Configuration.SportType == SportType.FieldHockey)
                {
                  text = text + _textService.GetLocalizedText("matchevent_goaltype_penalty") + " ";
                }
                else
                {
                  text = text + _textService.GetLocalizedText("matchevent_goaltype_penalty_football") + " ";
                }
                break;
            }

            text += p[2];

            return text;
          }
          else
          {
            return _textService.GetLocalizedText("matchevent_goal");
          }
        case MatchEventType.PenaltyCornerAhead:
          return _textService.GetLocalizedText("matchevent_penaltycorner_ahead");
        case MatchEventType.PenaltyCornerAgainst:
          return _textService.GetLocalizedText("matchevent_penaltycorner_against");
        case MatchEventType.PenaltyAhead:
          // Penalty wording has separate keys for field hockey and for other sports.
          if (Configuration.SportType == SportType.FieldHockey)
          {
            return _textService.GetLocalizedText("matchevent_penalty_ahead");
          }
          else
          {
            return _textService.GetLocalizedText("matchevent_football_penalty_ahed");
          }
        case MatchEventType.PenaltyAgainst:
          if (Configuration.SportType == SportType.FieldHockey)
          {
            return _textService.GetLocalizedText("matchevent_penalty_against");
          }
          else
          {
            return _textService.GetLocalizedText("matchevent_football_penalty_against");
          }
        case MatchEventType.GreenCardAhead:
        case MatchEventType.GreenCardAgainst:
          // Card payloads carry two fields and the second is appended; otherwise the card text
          // ends with a trailing space and nothing else.
          p = matchEvent.PayLoad.Split('|');
          if (p.Length == 2)
          {
            string text = _textService.GetLocalizedText("matchevent_green_card") + " ";
            text += p[1];
            return text;
          }
          else return _textService.GetLocalizedText("matchevent_green_card") + " ";
        case MatchEventType.YellowCardAhead:
        case MatchEventType.YellowCardAgainst:
          p = matchEvent.PayLoad.Split('|');
          if (p.Length == 2)
          {
            string text = _textService.GetLocalizedText("matchevent_yellow_card") + " ";
            text += p[1];
            return text;
          }
          else return _textService.GetLocalizedText("matchevent_yellow_card") + " ";
        case MatchEventType.RedCardAhead:
        case MatchEventType.RedCardAgainst:
          p = matchEvent.PayLoad.Split('|');
          if (p.Length == 2)
          {
            string text = _textService.GetLocalizedText("matchevent_red_card") + " ";
            text += p[1];
            return text;
          }
          else return _textService.GetLocalizedText("matchevent_red_card") + " ";

        case MatchEventType.HalfTime:
          return _textService.GetLocalizedText("matchevent_half_time");
        case MatchEventType.MatchEnded:
          return _textService.GetLocalizedText("matchevent_end_of_match") + " (" + matchEvent.DateTime.ToString("HH:mm") + ")";
        // Custom events store their own text in PayLoad and show it unchanged.
        case MatchEventType.Custom:
          return matchEvent.PayLoad;
        case MatchEventType.TimeStoped:
          return _textService.GetLocalizedText("matchevent_time_paused") + " (" + matchEvent.DateTime.ToString("HH:mm") + ")";
        case MatchEventType.TimeStarted:
          return _textService.GetLocalizedText("matchevent_time_started") + " (" + matchEvent.DateTime.ToString("HH:mm") + ")";
        case MatchEventType.MatchStarted:
          // Expects at least five pipe-separated fields, passed in order as the five format
          // arguments of the localized template.
          p = matchEvent.PayLoad.Split('|');
          return string.Format(_textService.GetLocalizedText("matchevent_started"),
            p[0],
            p[1],
            p[2],
            p[3],
            p[4]);
        case MatchEventType.SubstitudePlayer:
          // The substitution payload supplies two format arguments, in payload order.
          p = matchEvent.PayLoad.Split('|');
          return string.Format(_textService.GetLocalizedText("matchevent_substitute"), p[0], p[1]);
        case MatchEventType.SwitchFormation:
          return string.Format(_textService.GetLocalizedText("matchevent_switch_formation"), matchEvent.PayLoad);
        case MatchEventType.CornerAhead:
          return _textService.GetLocalizedText("matchevent_corner_ahead");
        case MatchEventType.CornerAgainst:
          return _textService.GetLocalizedText("matchevent_corner_against");
        case MatchEventType.AssistAhead:
          return string.Format(_textService.GetLocalizedText("matchevent_assist_by"), matchEvent.PayLoad);
        case MatchEventType.FoulAhead:
        case MatchEventType.FoulAgainst:
          return _textService.GetLocalizedText("Foul");
        case MatchEventType.Weather:
          // The weather payload is the condition code, then the temperature, both passed on to
          // FormattedWeather.
          p = matchEvent.PayLoad.Split('|');
          return FormattedWeather(p[0], p[1]);
        default:
          return "NOK";
      }
    }

    /// <summary>
    /// Builds "Weather: &lt;condition&gt; &lt;temperature&gt;" from a condition code "0" to "8" and
    /// a temperature string in kelvin. Codes outside that range add no condition text, leaving two
    /// spaces before the temperature.
    /// </summary>
    public string FormattedWeather(string type, string temp)
    {
      string retVal = _textService.GetLocalizedText("Weather") + ": ";

      switch (type)
      {
        case "0":
          retVal += _textService.GetLocalizedText("WeatherClear");
          break;
        case "1":
          retVal += _textService.GetLocalizedText("WeatherFewClouds");
          break;
        case "2":
          retVal += _textService.GetLocalizedText("WeatherBrokenClouds");
          break;
        case "3":
          retVal += _textService.GetLocalizedText("WeatherScatterdClouds");
          break;
        case "4":
          retVal += _textService.GetLocalizedText("WeatherShowerRain");
          break;
        case "5":
          retVal += _textService.GetLocalizedText("WeatherRain");
          break;
        case "6":
          retVal += _textService.GetLocalizedText("WeatherThunderStorm");
          break;
        case "7":
          retVal += _textService.GetLocalizedText("WeatherStorm");
          break;
        case "8":
          retVal += _textService.GetLocalizedText("WeatherMist");
          break;
      }

      // Commas become points and the number is read with the invariant culture, so "293,15" and
      // "293.15" both give 293.15 whatever the device culture. The Weather model then produces the
      // displayed temperature.
      Weather w = new Weather() { TempKelvin = float.Parse(temp.Replace(',','.'), CultureInfo.InvariantCulture) };

      retVal = retVal + " " + w.FormattedTemperature;

      return retVal;
    }

    /// <summary>
    /// Gives a compact goal line for goal events and an empty string for all other types. Example:
    /// Minute 23 and payload "2||A" give "23' A (" plus the localized penalty text and ")". With an
    /// empty third field the localized "Unknown" stands in for the name. A payload without three
    /// fields gives "nok".
    /// </summary>
    public string FormattedGoalDescription(MatchEvent matchEvent)
    {
      switch (matchEvent.Type)
      {
        case MatchEventType.GoalAhead:
        case MatchEventType.GoalAgainst:
          string[] payload = matchEvent.PayLoad.Split('|');
          if (payload.Length == 3)
          {
            string retval = matchEvent.Minute + "' ";
            retval += payload[2];
            if (payload[2] == string.Empty)
            {
              retval += _textService.GetLocalizedText("Unknown");
            }
            switch (payload[0])
            {
              case "1":
                // For Dutch the penalty-corner marker is a fixed " (SB) " rather than a localized
                // lookup.
                if (Session.Instance.Language == Language.Dutch)
                {
                  retval += " (SB) ";
                }
                else
                {
                  retval = retval + " (" + _textService.GetLocalizedText("goaltype_penaltycorner") + ")";
                }
                break;
              case "2":
                retval = retval + " (" + _textService.GetLocalizedText("goaltype_penalty") + ")";
                break;
              default:
                retval += " ";
                break;
            }
            return retval;
          }
          else
          {
            return "nok";
          }
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Expects a card payload of at least two fields; for example, Minute 40 and payload "x|A" give
    /// "40' A".
    /// </summary>
    public string FormattedCardDescription(MatchEvent matchEvent)
    {
      string[] payload = matchEvent.PayLoad.Split('|');
      return matchEvent.Minute + "' " + payload[1];
    }
  }
}

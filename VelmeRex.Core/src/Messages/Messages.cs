/*
 * Defines messages for the MvvmCross messenger. All but the last carry only their sender, so a
 * subscriber learns just that the event happened, not what changed.
 */
using System;
using Cirrious.MvvmCross.Plugins.Messenger;
using VelmeRex.Core.Models;
using VelmeRex.Core.Infrastructure;

namespace VelmeRex.Core.Messages
{
  public class PlayerUpdatedMessage
    : MvxMessage
  {
    public PlayerUpdatedMessage(object sender)
      : base(sender)
    { }
  }

  public class OpponentAddedMessage
    : MvxMessage
  {
    public OpponentAddedMessage(object sender)
      : base(sender)
    { }
  }

  public class OpponentSavedMessage
    : MvxMessage
  {
    public OpponentSavedMessage(object sender)
      : base(sender)
    { }
  }

  public class OpponentSelectedMessage
    : MvxMessage
  {
    public OpponentSelectedMessage(object sender)
      : base(sender)
    { }
  }

  public class ModalViewClosedMessage
    : MvxMessage
  {
    public ModalViewClosedMessage(object sender)
      : base(sender)
    { }
  }

  public class MatchStatusMessage
    : MvxMessage
  {
    public MatchStatusMessage(object sender)
      : base(sender)
    { }
  }

  public class TopScorersLoadedMessage
    : MvxMessage
  {
    public TopScorersLoadedMessage(object sender)
      : base(sender)
    { }
  }

  public class MatchFormationChangesMessage
    : MvxMessage
  {
    /// <summary>
    /// Carries the new formation and an index. The sender passed to the base is an empty string
    /// rather than the publishing object.
    /// </summary>
    public MatchFormationChangesMessage(Formation formation, int index)
      : base(string.Empty)
    {
      Formation = formation;
      Index = index;
    }

    public Formation Formation { get; set; }

    public int Index { get; set; }
  }
}

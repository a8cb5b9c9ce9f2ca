/*
 * Drives the live match-entry screen. A header icon starts, pauses, resumes and ends halves, and
 * the time box blinks while the clock is stopped. Side taps open a card panel or a goal panel,
 * which slides down while the input area moves aside. Picking a card or goal type shows a player
 * list, and tapping a player records the event through the view model. The open flags, the busy
 * flag and the measured content height are shared across the toggle methods, AnimateCenter and
 * OnBackPressed. Messages registered in OnCreate are released in OnDestroy.
 */
using System;
using System.Windows.Input;
using Android.Animation;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views.Animations;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Android.Utils;
using VelmeRex.Core.ViewModels.Matches.PlayMatch.Match;
using Cirrious.CrossCore;
using Android.Util;
using Cirrious.MvvmCross.Binding.Droid.Views;
using VelmeRex.Android.Messages;

namespace VelmeRex.Android.Views.Matches.PlayMatch
{
    [Activity]
    public class PlayMatchInputView : MvxActivity
    {
        /// <summary>
        /// One blink animation shared by StartBlinkingAnimation and StopBlinkingAnimation. It stays
        /// null until the first start.
        /// </summary>
        private AlphaAnimation _animation;
        /// <summary>
        /// Resolved in OnCreate and needed again in OnDestroy to unsubscribe, so OnCreate must have
        /// run first.
        /// </summary>
        private IMvxMessenger _messenger;
        /// <summary>
        /// Kept so that OnDestroy can unsubscribe from, and dispose of, the timer-up subscription
        /// made in OnCreate.
        /// </summary>
        private MvxSubscriptionToken _timeUpToken;
        /// <summary>
        /// Height of the input area in pixels, read when a panel is first toggled. It sizes both
        /// panels and sets how far they and the list move vertically in AnimateCenter.
        /// </summary>
        private int _contentHeight;
        private int _cardType = 0; // 0 -> yellow, 1 -> second yellow, 2 -> red
        private int _goalType = 0; // 0 -> goal, 1 -> own goal, 2 -> missed penelty
        /// <summary>
        /// Side flags set by the side taps before a panel opens. They are passed unchanged to the
        /// view model when a player is picked.
        /// </summary>
        private bool _cardOpponent;
        private bool _goalOpponent;
        /// <summary>
        /// True while the card panel is shown. ToggleCardView flips it, and OnBackPressed reads it
        /// to close the panel instead of leaving.
        /// </summary>
        private bool _cardViewOpen = false;
        /// <summary>
        /// Set at the start of AnimateCenter and cleared when the last animator in its chain ends.
        /// While it is set, the toggles and the back button do nothing.
        /// </summary>
        private bool _isAnimating = false;
        /// <summary>
        /// Makes the card panel's height and starting offset be set only once, on the first
        /// ToggleCardView.
        /// </summary>
        private bool _cardHeightSet = false;
        private bool _goalViewOpen = false;
        /// <summary>
        /// Cleared by HandleConfigurationChanged so that the next ToggleGoalView reads the content
        /// height again.
        /// </summary>
        private bool _goalViewHeightSet = false;

        public PlayMatchInputView()
        { }

        /// <summary>
        /// Set in OnCreate to an MvxCommand&lt;Player&gt; and used as the card player list's item
        /// click, so the tapped row arrives as a Player.
        /// </summary>
        public ICommand CardCommand
        {
            get;
            set;
        }

        public ICommand GoalCommand
        {
            get;
            set;
        }

        public ICommand AssistCommand
        {
            get;
            set;
        }

        /// <summary>
        /// The bound view model cast with as. It is null if the activity is bound to any other view
        /// model type.
        /// </summary>
        protected PlayMatchInputViewModel PlayMatchInputViewModel
        {
            get { return this.ViewModel as PlayMatchInputViewModel; }
        }

        /// <summary>
        /// Wires every tap handler and list command once, then subscribes to timer-up messages.
        /// Each handler looks its views up again with FindViewById rather than keeping references.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.PlayMatchInputView);

            // Paired with UnregisterForMessages in OnDestroy.
            PlayMatchInputViewModel.RegisterForMessages();

            _messenger = Mvx.Resolve<IMvxMessenger>();

            // The time box blinks from the start, which marks a clock that is not running until
            // the first tap.
            StartBlinkingAnimation();

            var timerStartClicked = (ImageView)FindViewById(Resource.Id.timeBoxIcon);
            // Timer icon state machine. A tap on a finished match does nothing. While running, the
            // tap ends the half if allowed, or else toggles pause and resume. Otherwise it starts
            // a new half.
            timerStartClicked.Click += (sender, args) =>
            {
                if (PlayMatchInputViewModel.Status == MatchStatus.Finished)
                {
                    return;
                }

                if (PlayMatchInputViewModel.TimerIsRunning)
                {
                    // Ending a half takes priority over pausing. When HalfCanBeEnded is true, a
                    // tap never pauses.
                    if (PlayMatchInputViewModel.HalfCanBeEnded)
                    {
                        PlayMatchInputViewModel.EndHalf();
                        StopBlinkingAnimation();
                    }
                    else
                    {
                        // The blink tracks the pause state: resuming stops it and pausing starts
                        // it.
                        if (PlayMatchInputViewModel.TimeIsPaused)
                        {
                            PlayMatchInputViewModel.HandleResumeTimeCommand();
                            StopBlinkingAnimation();
                        }
                        else
                        {
                            PlayMatchInputViewModel.HandlePauseTimeCommand();
                            StartBlinkingAnimation();
                        }
                    }
                }
                else
                {
                    // Clears the blink and restores 32 sp text, undoing the 18 sp that
                    // OnMatchTimerUp sets, before the next half starts.
                    StopBlinkingAnimation();
                    PlayMatchInputViewModel.TimerText = string.Empty;
                    FindViewById<TextView>(Resource.Id.timeBox).SetTextSize(ComplexUnitType.Sp, 32);
                    PlayMatchInputViewModel.StartHalf();
                }
            };

            var cardOpponentClickedView = (LinearLayout)FindViewById(Resource.Id.cardOpponentClicked);
            // Each side tap stores its side flag, toggles the card panel and loads the players for
            // that side. ToggleCardView returns early during an animation, but the flag and player
            // load still change.
            cardOpponentClickedView.Click += (sender, args) =>
            {
                _cardOpponent = false;
                ToggleCardView();
                PlayMatchInputViewModel.LoadCardPlayers(false);
            };

            var cardOwnClickedView = (LinearLayout)FindViewById(Resource.Id.cardOwnClicked);

            cardOwnClickedView.Click += (sender, args) =>
            {
                _cardOpponent = true;
                ToggleCardView();
                PlayMatchInputViewModel.LoadCardPlayers(true);
            };

            var goalOpponentClickedView = (LinearLayout)FindViewById(Resource.Id.goalOpponentClicked);
            goalOpponentClickedView.Click += (sender, args) =>
            {
                _goalOpponent = false;
                ToggleGoalView();
                PlayMatchInputViewModel.LoadGoalPlayers(false);
            };

            var goalOwnClickedView = (LinearLayout)FindViewById(Resource.Id.goalOwnClicked);
            goalOwnClickedView.Click += (sender, args) =>
            {
                _goalOpponent = true;
                ToggleGoalView();
                PlayMatchInputViewModel.LoadGoalPlayers(true);
            };

            // The chosen card type is lowered to 1 dp elevation and the other two sit at 5 dp, so
            // the selection looks pressed. The player list then appears. _cardType is read later
            // by OnCardCommand.
            var yellowCardClickedView = (CardView)FindViewById(Resource.Id.yellowCardClicked);
            yellowCardClickedView.Click += (sender, args) =>
            {
                _cardType = 0;
                PlayMatchInputViewModel.CardPlayersListVisible = true;
                FindViewById<CardView>(Resource.Id.yellowCardClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 1);
                FindViewById<CardView>(Resource.Id.secondYellowCardClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
                FindViewById<CardView>(Resource.Id.redCardClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
            };

            var secondYellowCardClickedView = (CardView)FindViewById(Resource.Id.secondYellowCardClicked);
            secondYellowCardClickedView.Click += (sender, args) =>
            {
                _cardType = 1;
                PlayMatchInputViewModel.CardPlayersListVisible = true;
                FindViewById<CardView>(Resource.Id.yellowCardClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
                FindViewById<CardView>(Resource.Id.secondYellowCardClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 1);
                FindViewById<CardView>(Resource.Id.redCardClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
            };

            var redCardClickedView = (CardView)FindViewById(Resource.Id.redCardClicked);
            redCardClickedView.Click += (sender, args) =>
            {
                _cardType = 2;
                PlayMatchInputViewModel.CardPlayersListVisible = true;
                FindViewById<CardView>(Resource.Id.yellowCardClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
                FindViewById<CardView>(Resource.Id.secondYellowCardClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
                FindViewById<CardView>(Resource.Id.redCardClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 1);
            };

            // Same pattern for goal types: the chosen card drops to 1 dp, the rest stay at 5 dp,
            // and _goalType is read by OnGoalCommand.
            var goalClickedView = (CardView)FindViewById(Resource.Id.goalClicked);
            goalClickedView.Click += (sender, args) =>
            {
                _goalType = 0;
                PlayMatchInputViewModel.GoalPlayersListVisible = true;
                FindViewById<CardView>(Resource.Id.goalClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 1);
                FindViewById<CardView>(Resource.Id.ownGoalClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
                FindViewById<CardView>(Resource.Id.missedPenaltyClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
            };

            var ownGoalClickedView = (CardView)FindViewById(Resource.Id.ownGoalClicked);
            ownGoalClickedView.Click += (sender, args) =>
            {
                _goalType = 1;
                PlayMatchInputViewModel.GoalPlayersListVisible = true;
                FindViewById<CardView>(Resource.Id.goalClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
                FindViewById<CardView>(Resource.Id.ownGoalClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 1);
                FindViewById<CardView>(Resource.Id.missedPenaltyClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
            };

            var missedPenaltyClickedView = (CardView)FindViewById(Resource.Id.missedPenaltyClicked);
            missedPenaltyClickedView.Click += (sender, args) =>
            {
                _goalType = 2;
                PlayMatchInputViewModel.GoalPlayersListVisible = true;
                FindViewById<CardView>(Resource.Id.goalClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
                FindViewById<CardView>(Resource.Id.ownGoalClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
                FindViewById<CardView>(Resource.Id.missedPenaltyClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 1);
            };

            // The three commands become the ItemClick of their player lists, so a row tap calls
            // the matching handler with that row's Player.
            CardCommand = new MvxCommand<Player>(OnCardCommand);
            FindViewById<MvxListView>(Resource.Id.cardPlayersList).ItemClick = CardCommand;

            GoalCommand = new MvxCommand<Player>(OnGoalCommand);
            FindViewById<MvxListView>(Resource.Id.goalPlayersList).ItemClick = GoalCommand;

            AssistCommand = new MvxCommand<Player>(OnAssistCommand);
            FindViewById<MvxListView>(Resource.Id.assistPlayersList).ItemClick = AssistCommand;

            // Delivered on the main thread, which lets OnMatchTimerUp change views directly.
            _timeUpToken = _messenger.SubscribeOnMainThread<MatchTimerUpMessage>(OnMatchTimerUp);

            LoadImages();
        }

        /// <summary>
        /// Picks icon art by sport. Football gets the blue variants of the same eight image views,
        /// and any other sport gets the plain ones.
        /// </summary>
        private void LoadImages()
        {
            if (Configuration.SportType == SportType.Football)
			{
                FindViewById<ImageView>(Resource.Id.goal_opponentIcon).SetImageResource(Resource.Drawable.icon_goal_opponent_blue);
                FindViewById<ImageView>(Resource.Id.goal_ownIcon).SetImageResource(Resource.Drawable.icon_goal_own_blue);
                FindViewById<ImageView>(Resource.Id.cardSelectedYellowIcon).SetImageResource(Resource.Drawable.icon_menu_cardyellow_blue);
                FindViewById<ImageView>(Resource.Id.cardSelectedYellowRedIcon).SetImageResource(Resource.Drawable.icon_menu_cardyellowred_blue);
                FindViewById<ImageView>(Resource.Id.cardSelectedRedIcon).SetImageResource(Resource.Drawable.icon_menu_cardred_blue);
                FindViewById<ImageView>(Resource.Id.cardOpponent_YellowIcon).SetImageResource(Resource.Drawable.icon_menu_cardyellow_blue);
                FindViewById<ImageView>(Resource.Id.cardOpponent_YellowRedIcon).SetImageResource(Resource.Drawable.icon_menu_cardyellowred_blue);
                FindViewById<ImageView>(Resource.Id.cardOpponent_RedIcon).SetImageResource(Resource.Drawable.icon_menu_cardred_blue);
            }
            else
            {
                FindViewById<ImageView>(Resource.Id.goal_opponentIcon).SetImageResource(Resource.Drawable.icon_goal_opponent);
                FindViewById<ImageView>(Resource.Id.goal_ownIcon).SetImageResource(Resource.Drawable.icon_goal_own);
                FindViewById<ImageView>(Resource.Id.cardSelectedYellowIcon).SetImageResource(Resource.Drawable.icon_menu_cardyellow);
                FindViewById<ImageView>(Resource.Id.cardSelectedYellowRedIcon).SetImageResource(Resource.Drawable.icon_menu_cardyellowred);
                FindViewById<ImageView>(Resource.Id.cardSelectedRedIcon).SetImageResource(Resource.Drawable.icon_menu_cardred);
                FindViewById<ImageView>(Resource.Id.cardOpponent_YellowIcon).SetImageResource(Resource.Drawable.icon_menu_cardyellow);
                FindViewById<ImageView>(Resource.Id.cardOpponent_YellowRedIcon).SetImageResource(Resource.Drawable.icon_menu_cardyellowred);
                FindViewById<ImageView>(Resource.Id.cardOpponent_RedIcon).SetImageResource(Resource.Drawable.icon_menu_cardred);
            }
        }

        /// <summary>
        /// Releases in reverse what OnCreate set up, before the base teardown: the timer-up
        /// subscription and token, the view model's timer, and its message registration.
        /// </summary>
        protected override void OnDestroy()
        {
            _messenger.Unsubscribe<MatchTimerUpMessage>(_timeUpToken);
            _timeUpToken.Dispose();
            PlayMatchInputViewModel.CancelTimer();
            PlayMatchInputViewModel.UnregisterForMessages();
            base.OnDestroy();
        }

        /// <summary>
        /// Closes the card panel and records the card with the stored side and type. If an
        /// animation is running, the toggle is skipped but the event is still recorded.
        /// </summary>
        private void OnCardCommand(Player player)
        {
            ToggleCardView();
            PlayMatchInputViewModel.AddCardEvent(_cardOpponent, player, _cardType);
        }

        /// <summary>
        /// Async void, so the command returns at once and the rest runs once the view model
        /// answers.
        /// </summary>
        private async void OnGoalCommand(Player player)
        {
            var success = await PlayMatchInputViewModel.AddGoalEvent(_goalOpponent, player, _goalType);
            // A failed goal closes the panel. A successful goal keeps it open and slides it one
            // screen left, where OnAssistCommand later closes it.
            if (!success)
            {
                ToggleGoalView();
            }
            else
            {
                // The goal panel is two screen widths wide (see ToggleGoalView). For a 1080 px
                // wide screen, the 2160 px panel moves from 0 to -1080 over 500 ms, so its second
                // half fills the screen. This slide does not set _isAnimating.
                DisplayMetrics displayMetrics = new DisplayMetrics();
                WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
                ObjectAnimator moverLeft = ObjectAnimator.OfFloat(FindViewById<LinearLayout>(Resource.Id.rootGoalView), "translationX", 0, -displayMetrics.WidthPixels);
                moverLeft.SetDuration(500);
                moverLeft.Start();
            }
        }

        /// <summary>
        /// Closes the goal panel and records an assist for the picked player. The closing animation
        /// resets the panel's horizontal slide to 0 for the next goal.
        /// </summary>
        private void OnAssistCommand(Player player)
        {
            ToggleGoalView();
            // The player's name is the payload and its id is the secondary id, with event type
            // AssistAhead and a second argument of 1.
            PlayMatchInputViewModel.AddEvent(new MatchEvent()
            {
                PayLoad = player.Name,
                SecondaryEventId = player.Id,
                Type = MatchEventType.AssistAhead
            }, 1);
        }

        /// <summary>
        /// Shrinks the time text to 18 sp and starts blinking when the timer runs out. The next
        /// half start restores 32 sp.
        /// </summary>
        private void OnMatchTimerUp(MatchTimerUpMessage message)
        {
            var timeView = (TextView)FindViewById(Resource.Id.timeBox);
            timeView.SetTextSize(ComplexUnitType.Sp, 18);
            StartBlinkingAnimation();       
        }

        /// <summary>
        /// Called from OnCreate, on pause and on timer-up. StopBlinkingAnimation undoes it.
        /// </summary>
        private void StartBlinkingAnimation()
        {
            // The animation is created only once. Later calls attach the same instance again, as
            // a cancelled animation is cleared from the view.
            if (_animation == null)
            {
                var timeView = (TextView)FindViewById(Resource.Id.timeBox);
                // Animation.Infinite repeats forever, and Reverse fades from 1.0 to 0.2 and back every
                // 750 ms.
                _animation = new AlphaAnimation(1.0f, 0.2f) { Duration = 750, RepeatCount = Animation.Infinite, RepeatMode = RepeatMode.Reverse };
                timeView.StartAnimation(_animation);
            }
            else
            {
                FindViewById(Resource.Id.timeBox).StartAnimation(_animation);
            }
        }

        private void StopBlinkingAnimation()
        {
            if (_animation != null)
            {
                // Reset followed by Cancel stops the blink, and the instance is kept so
                // StartBlinkingAnimation can attach it again.
                _animation.Reset();
                _animation.Cancel();
            }
        }

        /// <summary>
        /// Opens or closes the card panel. It is ignored while an animation runs, so the open flag
        /// only changes together with a real animation.
        /// </summary>
        private void ToggleCardView()
        {
            if (_isAnimating)
            {
                return;
            }

            // The first call sizes the panel to full width and the content height, and parks it
            // above the screen by that height so AnimateCenter can drop it in.
            if (!_cardHeightSet)
            {
                var contentView = FindViewById<LinearLayout>(Resource.Id.rootInputView);
                contentView.Measure(global::Android.Views.ViewGroup.LayoutParams.MatchParent, global::Android.Views.ViewGroup.LayoutParams.MatchParent);
                // Reads the laid-out Height of the input area, so it depends on layout having
                // already happened.
                _contentHeight = contentView.Height;

                var centerView = FindViewById<LinearLayout>(Resource.Id.rootCardView);
                centerView.LayoutParameters = new global::Android.Widget.FrameLayout.LayoutParams(global::Android.Views.ViewGroup.LayoutParams.MatchParent, _contentHeight);
                centerView.TranslationY = CustomAndroidUtils.PxFromDp(this, -_contentHeight);

                _cardHeightSet = true;
            }

            // Opening resets all three card types to 5 dp and hides the player list, so no earlier
            // choice carries over. Closing only animates.
            if (!_cardViewOpen)
            {
                FindViewById<CardView>(Resource.Id.yellowCardClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
                FindViewById<CardView>(Resource.Id.secondYellowCardClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
                FindViewById<CardView>(Resource.Id.redCardClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
                PlayMatchInputViewModel.CardPlayersListVisible = false;
                AnimateCenter(FindViewById<LinearLayout>(Resource.Id.rootCardView));
                _cardViewOpen = true;
            }
            else
            {
                AnimateCenter(FindViewById<LinearLayout>(Resource.Id.rootCardView), true);
                _cardViewOpen = false;
            }
        }
        
        /// <summary>
        /// Works like ToggleCardView for the goal panel, but the size and the parked offset are
        /// applied on every call, and only the height read is guarded.
        /// </summary>
        private void ToggleGoalView()
        {
            if (_isAnimating)
            {
                return;
            }

            if (!_goalViewHeightSet)
            {
                var contentView = FindViewById<LinearLayout>(Resource.Id.rootInputView);
                contentView.Measure(global::Android.Views.ViewGroup.LayoutParams.MatchParent, global::Android.Views.ViewGroup.LayoutParams.MatchParent);
                _contentHeight = contentView.Height;
            }

            // The width is twice the screen width, which gives room for the slide in
            // OnGoalCommand. Reapplying it each time keeps it matched to the current display
            // width.
            var centerView = FindViewById<LinearLayout>(Resource.Id.rootGoalView);
            DisplayMetrics displayMetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            centerView.LayoutParameters = new global::Android.Widget.FrameLayout.LayoutParams(displayMetrics.WidthPixels * 2, _contentHeight);
            centerView.TranslationY = CustomAndroidUtils.PxFromDp(this, -_contentHeight);

            _goalViewHeightSet = true;

            if (!_goalViewOpen)
            {
                FindViewById<CardView>(Resource.Id.goalClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
                FindViewById<CardView>(Resource.Id.ownGoalClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
                FindViewById<CardView>(Resource.Id.missedPenaltyClicked).CardElevation = CustomAndroidUtils.PxFromDp(this, 5);
                PlayMatchInputViewModel.GoalPlayersListVisible = false;
                AnimateCenter(FindViewById<LinearLayout>(Resource.Id.rootGoalView));
                _goalViewOpen = true;
            }
            else
            {
                AnimateCenter(FindViewById<LinearLayout>(Resource.Id.rootGoalView), true);
                _goalViewOpen = false;
            }
        }

        /// <summary>
        /// Marks the height for a fresh read on the next goal toggle and resizes the goal panel to
        /// twice the new display width. The previously stored _contentHeight is kept until then.
        /// </summary>
        public void HandleConfigurationChanged()
        {
            _goalViewHeightSet = false;
            var centerView = FindViewById<LinearLayout>(Resource.Id.rootGoalView);
            DisplayMetrics displayMetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            centerView.LayoutParameters = new global::Android.Widget.FrameLayout.LayoutParams(displayMetrics.WidthPixels * 2, _contentHeight);
        }
        
        /// <summary>
        /// Runs the open or close transition for a panel. Both sides move horizontally by the
        /// move_distance dimension over 750 ms. The list and the panel move vertically one after
        /// the other, taking 350 + 400 = 750 ms in total.
        /// </summary>
        private void AnimateCenter(LinearLayout centerView, bool reverse = false)
        {
            _isAnimating = true;

            if (!reverse)
            {
                // Opening: the input area goes left and the right view goes right by
                // move_distance, while the list rises out of view.
                ObjectAnimator moverLeft = ObjectAnimator.OfFloat(FindViewById<LinearLayout>(Resource.Id.rootInputView), "translationX", 0, -Resources.GetDimension(Resource.Dimension.move_distance));
                ObjectAnimator moverRight = ObjectAnimator.OfFloat(FindViewById<LinearLayout>(Resource.Id.rightView), "translationX", 0, Resources.GetDimension(Resource.Dimension.move_distance));
                ObjectAnimator moverTop = ObjectAnimator.OfFloat(FindViewById<MvxListView>(Resource.Id.listView), "translationY", 0, CustomAndroidUtils.PxFromDp(this, -_contentHeight));
                // The panel drops from its parked offset to 0. It only starts when the list has
                // finished rising.
                ObjectAnimator moverTop2 = ObjectAnimator.OfFloat(centerView, "translationY", CustomAndroidUtils.PxFromDp(this, -_contentHeight), 0);

                moverLeft.SetDuration(750);
                moverRight.SetDuration(750);
                moverTop.SetDuration(350);
                moverTop2.SetDuration(400);

                // At the end of opening, both player lists are hidden and the busy flag is
                // cleared, so a type must be chosen to show players.
                moverTop2.AnimationEnd += (sender, args) =>
                {
                    PlayMatchInputViewModel.GoalPlayersListVisible = false;
                    PlayMatchInputViewModel.CardPlayersListVisible = false;
                    _isAnimating = false;
                };

                moverTop.AnimationEnd += (sender, args) =>
                {
                    moverTop2.Start();
                };

                // The side movers and the list start together. The panel follows through the
                // list's end handler.
                moverLeft.Start();
                moverRight.Start();
                moverTop.Start();
            }
            else
            {
                // Closing runs the vertical steps in reverse order: the panel rises first, then
                // the list comes back down.
                _isAnimating = true;

                ObjectAnimator moverLeft = ObjectAnimator.OfFloat(FindViewById<LinearLayout>(Resource.Id.rootInputView), "translationX", -Resources.GetDimension(Resource.Dimension.move_distance), 0);
                ObjectAnimator moverRight = ObjectAnimator.OfFloat(FindViewById<LinearLayout>(Resource.Id.rightView), "translationX", Resources.GetDimension(Resource.Dimension.move_distance), 0);
                ObjectAnimator moverTop = ObjectAnimator.OfFloat(FindViewById<MvxListView>(Resource.Id.listView), "translationY", CustomAndroidUtils.PxFromDp(this, -_contentHeight), 0);
                ObjectAnimator moverTop2 = ObjectAnimator.OfFloat(centerView, "translationY", 0, CustomAndroidUtils.PxFromDp(this, -_contentHeight));

                moverLeft.SetDuration(750);
                moverRight.SetDuration(750);
                moverTop.SetDuration(350);
                moverTop2.SetDuration(400);

                // Resets any horizontal goal-panel slide left from OnGoalCommand, even when the
                // closing panel is the card panel.
                moverTop2.AnimationEnd += (sender, args) =>
                {
                    FindViewById<LinearLayout>(Resource.Id.rootGoalView).TranslationX = 0;
                };

                // Chains the list's return to the end of the panel's rise.
                moverTop2.AnimationEnd += (sender, args) =>
                {
                    moverTop.Start();
                };

                // The busy flag clears when the list, the last in the chain, is back.
                moverTop.AnimationEnd += (sender, args) =>
                {
                    _isAnimating = false;
                };

                moverLeft.Start();
                moverRight.Start();
                moverTop2.Start();
            }
        }

        /// <summary>
        /// Back handling in priority order: nothing while animating, then close the card panel,
        /// then close the goal panel. Otherwise the press is handed off.
        /// </summary>
        public override void OnBackPressed()
        {
            if (_isAnimating)
            {
                return;
            }

            if (_cardViewOpen)
            {
                ToggleCardView();
                return;
            }

            if (_goalViewOpen)
            {
                ToggleGoalView();
                return;
            }

            // The base method is not called, so the activity does not close here. The back press
            // is published as a message with an empty string for the messenger's subscribers.
            var messenger = Mvx.Resolve<IMvxMessenger>();
            messenger.Publish(new AndroidBackClickedMessage(string.Empty));
        }
    }
}

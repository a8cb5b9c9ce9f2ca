/*
 * Lays a team's starters out in rows on a pitch image sized to the screen, stacks the substitutes
 * in a bar at the right, and lets the user drag one icon onto another to swap them. The host must
 * call LoadData with pixel sizes before the view is created, because OnCreateView, SetPitch and
 * the rendering read those sizes. Each render records every icon's rectangle in PlayerPositions or
 * SubPositions, in the same order as the view model's lists. A drop hit-tests those rectangles,
 * asks the view model to swap, redraws all icons and animates the two that changed. Formation
 * change messages trigger the same redraw after a delay.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Cirrious.MvvmCross.Plugins.Messenger;
using VelmeRex.Android.Utils;
using VelmeRex.Android.Views.Fragments.Widgets.LineUp;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels.Matches.PlayMatch.Widgets;
using Java.Lang;

namespace VelmeRex.Android.Views.Fragments.Widgets
{
    public class MatchLineUpWidget : MvxFragment, View.IOnTouchListener
    {
        /// <summary>
        /// Pixel sizes set by LoadData: the pitch image size and the full width the widget spans,
        /// substitute bar included.
        /// </summary>
        int _pitchWidth;
        int _pitchHeight;
        /// <summary>
        /// Left offset in pixels that centres the pitch in the width left of the substitute bar;
        /// set in OnCreateView and again in SetPitch.
        /// </summary>
        int _pitchMarginLeft;
        int _viewWidth;

        MvxSubscriptionToken _matchFormationToken;
        IMvxMessenger _messenger;
        Vibrator _vibrator;
        /// <summary>
        /// Views currently added to the substituteBackground container; set to null by
        /// ClearPlayerIcons, which is what makes a second clear do nothing.
        /// </summary>
        IList<LinearLayout> _playerIcons;
        IList<LinearLayout> _substituteIcons;
        IList<LinearLayout> _separators;
        /// <summary>
        /// Pixel tops of the goalie row and of the middle row of the defence, midfield and attack
        /// bands; derived from the pitch height in SetPitch.
        /// </summary>
        private int _goalieTop;
        private int _firstLineTop;
        private int _secondLineTop;
        private int _thirdLineTop;
        private int _iconWidth;
        private int _iconHeight;

        /// <summary>
        /// Hit-test rectangles in container coordinates; the index of a rectangle equals the
        /// LinedUp or Substitutes index of the icon drawn there.
        /// </summary>
        List<PlayerIconPosition> PlayerPositions { get; set; }
        List<PlayerIconPosition> SubPositions { get; set; }

        /// <summary>
        /// Null when the DataContext is not a MatchLineUpWidgetViewModel.
        /// </summary>
        public MatchLineUpWidgetViewModel MatchLineUpWidgetViewModel
        {
            get
            {
                return DataContext as MatchLineUpWidgetViewModel;
            }
        }

        /// <summary>
        /// Width of the substitutes bar in dp; doubled in OnCreateView on tablets.
        /// </summary>
        private const int LeftBarWidthDp = 80;
        /// <summary>
        /// Kept in dp, not pixels; each use converts it with PxFromDp for the current context.
        /// </summary>
        private int _leftBarWidth = LeftBarWidthDp;


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Sizes and margins below use _pitchWidth, _pitchHeight and _viewWidth, so LoadData
            // has to have run before the view is created.
            var view = this.BindingInflate(VelmeRex.Android.Resource.Layout.fragment_match_lineup_splash, null);

            // Doubled from the phone width, so a view created again on the same instance keeps it.
            if (Session.Instance.IsTablet)
            {
                _leftBarWidth = LeftBarWidthDp*2;
            }

            var leftBarBackground = view.FindViewById<LinearLayout>(VelmeRex.Android.Resource.Id.leftBarBackground);
            // The background leaves a right margin as wide as the bar, while leftBarParent is
            // given that same width and pinned to the right edge.
            var frameParams = (FrameLayout.LayoutParams)leftBarBackground.LayoutParameters;
            frameParams.SetMargins(0, 0, CustomAndroidUtils.PxFromDp(Activity, _leftBarWidth), 0);
            var leftBarParent = view.FindViewById<LinearLayout>(VelmeRex.Android.Resource.Id.leftBarParent);
            var layoutParams = new FrameLayout.LayoutParams(CustomAndroidUtils.PxFromDp(Activity, _leftBarWidth), ViewGroup.LayoutParams.WrapContent, GravityFlags.Right);
            leftBarParent.LayoutParameters = layoutParams;

            // RGB_565 stores each pixel in two bytes with no alpha channel, so the pitch image
            // takes half the memory of ARGB_8888.
            var options = new BitmapFactory.Options { InPreferredConfig = Bitmap.Config.Rgb565 };

            int imageDrawable = -1;

            // Football gets one pitch drawable; every other sport type gets the other.
            if (Configuration.SportType == SportType.Football)
            {
                imageDrawable = Resource.Drawable.match_prep_winter;
            }
            else
            {
                imageDrawable = Resource.Drawable.match_prep_summer;
            }

            using (var image = BitmapFactory.DecodeResource(Resources, imageDrawable, options))
            {
                var bg = view.FindViewById<ImageView>(Resource.Id.pitchBackground);
                bg.SetImageBitmap(image);
            }

            var pitchBgParams = new FrameLayout.LayoutParams(_pitchWidth, _pitchHeight);
            // Worked example: 1080 px view, 600 px pitch and an 80 dp bar at density 2 (160 px)
            // give (1080 - 760) / 2 = 160 px of left margin.
            _pitchMarginLeft = (_viewWidth - (_pitchWidth+ CustomAndroidUtils.PxFromDp(Activity, _leftBarWidth))) / 2;
            pitchBgParams.SetMargins(_pitchMarginLeft, 0, 0, 0);
            view.FindViewById<ImageView>(Resource.Id.pitchBackground).LayoutParameters = pitchBgParams;

            _vibrator = (Vibrator)Activity.GetSystemService(Context.VibratorService);

            return view;
        }

        /// <summary>
        /// Takes the space the widget may use, in pixels, and derives the pitch width from the
        /// height by a fixed ratio, so a height of 1000 gives a width of 600.
        /// </summary>
        public void LoadData(int height, int width)
        {
            _pitchHeight = height;
            _viewWidth = width;
            _pitchWidth = (int)Java.Lang.Math.Round(_pitchHeight * 0.5998389694041868);
            // Uses the application context because the host calls this before adding the fragment,
            // when Activity may still be null.
            var leftBarWidth = CustomAndroidUtils.PxFromDp(global::Android.App.Application.Context, _leftBarWidth);

            // Caps the pitch so it never overlaps the bar: with width 720 and a 160 px bar the
            // pitch is at most 560 px wide, whatever the height gives.
            if (_pitchWidth > width - leftBarWidth)
            {
                _pitchWidth = width - leftBarWidth;
            }
        }

        public override void OnStart()
        {
            base.OnStart();

            // Messages are only subscribed to when there are enough players, and once: OnStart
            // runs again after every stop. OnDestroy unsubscribes only if a token exists, so both
            // sides follow this condition.
            if(MatchLineUpWidgetViewModel.EnoughPlayers && _matchFormationToken == null)
            {
                MatchLineUpWidgetViewModel.RegisterForMessages();
                _messenger = Mvx.Resolve<IMvxMessenger>();
                _matchFormationToken = _messenger.SubscribeOnMainThread<MatchFormationChangesMessage>(OnFormationChanged);
            }

            SetPitch();
        }

        /// <summary>
        /// Applies the current sizes to the pitch image when a view exists, derives icon sizes and
        /// row tops, and renders the line-up when there are enough players.
        /// </summary>
        public void SetPitch()
        {
            if (View != null)
            {
                var pitchBgParams = new FrameLayout.LayoutParams(_pitchWidth, _pitchHeight);
                _pitchMarginLeft = (_viewWidth - (_pitchWidth + CustomAndroidUtils.PxFromDp(Activity, _leftBarWidth))) / 2;
                pitchBgParams.SetMargins(_pitchMarginLeft, 0, 0, 0);
                View.FindViewById<ImageView>(Resource.Id.pitchBackground).LayoutParameters = pitchBgParams;
            }
            
            //smaller for mobile
            if (Session.Instance.IsTablet)
            {
                // Icon sizes are 59x48 dp on tablets and 39x32 dp on phones, converted with the
                // screen density.
                _iconWidth = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, 59, Resources.DisplayMetrics));
                _iconHeight = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, 48, Resources.DisplayMetrics));
            }
            else
            {
                _iconWidth = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, 39, Resources.DisplayMetrics));
                _iconHeight = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, 32, Resources.DisplayMetrics));
            }

            // Tops are fractions of the pitch height, measured downward: a 1000 px pitch puts the
            // goalie row at 835, the defence middle at 575, the midfield middle at 338 and the
            // attack middle at 100.
            _goalieTop = (int)Java.Lang.Math.Round(0.835 * _pitchHeight);
            _firstLineTop = (int)Java.Lang.Math.Round(0.575 * _pitchHeight);
            _secondLineTop = (int)Java.Lang.Math.Round(0.3375 * _pitchHeight);
            _thirdLineTop = (int)Java.Lang.Math.Round(0.100 * _pitchHeight);
            

            if (MatchLineUpWidgetViewModel.EnoughPlayers)
            {
                RenderLineUp();
            }
        }

        async void OnFormationChanged (MatchFormationChangesMessage message)
        {
            // This waits 500ms before redrawing; the delay is applied on every formation change
            // message. A view destroyed meanwhile is not redrawn.
            await Task.Delay(500);
            if (View == null)
                return;
            ClearPlayerIcons();
            RenderLineUp();
        }

        /// <summary>
        /// Unsubscribes only when OnStart subscribed, since the token exists only then.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            if (_matchFormationToken != null && _messenger != null)
            {
                _messenger.Unsubscribe<MatchFormationChangesMessage>(_matchFormationToken);
                _matchFormationToken.Dispose();
            }
            MatchLineUpWidgetViewModel.UnregisterForMessages();

        }

        public void RenderLineUp()
        {

            var bg = View.FindViewById<FrameLayout>(Resource.Id.substituteBackground);

            ClearPlayerIcons();

            PlayerPositions = new List<PlayerIconPosition>();
            _playerIcons = new List<LinearLayout>();

            var playerIndex = 0;

            // The goalie row always holds exactly one player.
            RenderLine(1, bg, _goalieTop, ref playerIndex);
            int marginToAdd;
            if (MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersDefenceLine1 > 0 &&
                MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersDefenceLine3 > 0 &&
                MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersDefenceLine2 == 0)
            {
                marginToAdd = -(int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, Resources.DisplayMetrics));
            }
            else
            {
                marginToAdd = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics));
            }
            RenderLine(MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersDefenceLine3, bg, _firstLineTop + _iconHeight + marginToAdd, ref playerIndex);
            RenderLine(MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersDefenceLine2, bg, _firstLineTop, ref playerIndex);
            RenderLine(MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersDefenceLine1, bg, _firstLineTop - _iconHeight - marginToAdd, ref playerIndex);

            marginToAdd = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, 11, Resources.DisplayMetrics));

            if (MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersMidfieldLine1 > 0 &&
                MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersMidfieldLine3 > 0 &&
                MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersMidfieldLine2 == 0)
            {
                marginToAdd = -(int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, Resources.DisplayMetrics));
            }
            else if (MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersMidfieldLine2 == -1)
            {
                marginToAdd = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics));
            }
            RenderLine(MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersMidfieldLine3, bg, _secondLineTop + _iconHeight + marginToAdd, ref playerIndex);
            RenderLine(MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersMidfieldLine2, bg, _secondLineTop, ref playerIndex);
            RenderLine(MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersMidfieldLine1, bg, _secondLineTop - _iconHeight - marginToAdd, ref playerIndex);

            if (MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersAttackLine1 > 0 &&
                MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersAttackLine3 > 0 &&
                MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersAttackLine2 == 0)
            {
                marginToAdd = -(int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, Resources.DisplayMetrics));
            }
            else
            {
                marginToAdd = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics));
            }
            RenderLine(MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersAttackLine3, bg, _thirdLineTop + _iconHeight + marginToAdd, ref playerIndex);
            RenderLine(MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersAttackLine2, bg, _thirdLineTop, ref playerIndex);
            RenderLine(MatchLineUpWidgetViewModel.SelectedFormation.NrOfPlayersAttackLine1, bg, _thirdLineTop - _iconHeight - marginToAdd, ref playerIndex);   

            RenderSubs(bg);
        }

        /// <summary>
        /// Draws a row of players only when the count is positive. Each icon gets an equal slice of
        /// the pitch width less 10 dp: a 600 px pitch at density 2 with 4 players gives (600 - 20)
        /// / 4 = 145 px per slot.
        /// </summary>
        private void RenderLine(int players, FrameLayout containerView, int lineTop, ref int playerIndex)
        {
            if (players > 0)
            {
                int idx;
                var playerWidth = _pitchWidth - (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, Resources.DisplayMetrics));
                var incrementWidth = playerWidth / players;
                for (idx = 0; idx < players; idx++)
                {
                    var ll =
                        LineUp.SubViews.GetPlayerView(Activity, this, MatchLineUpWidgetViewModel.LinedUp[playerIndex], incrementWidth, _iconHeight, _iconWidth, lineTop, idx, _pitchMarginLeft);
                    // The tag is "l" plus the LinedUp index; OnTouch reads it back to tell which
                    // icon is dragged and that it is not a substitute.
                    ll.Tag = "l" + playerIndex;

                    containerView.AddView(ll);

                    // The rectangle is taken from the layout params GetPlayerView set, so
                    // hit-testing matches where the icon is placed.
                    PlayerPositions.Add(new PlayerIconPosition
                    {
                        Left = ((FrameLayout.LayoutParams)ll.LayoutParameters).LeftMargin,
                        Top = ((FrameLayout.LayoutParams)ll.LayoutParameters).TopMargin,
                        Right = ((FrameLayout.LayoutParams)ll.LayoutParameters).LeftMargin + ((FrameLayout.LayoutParams)ll.LayoutParameters).Width,
                        Bottom = ((FrameLayout.LayoutParams)ll.LayoutParameters).TopMargin + ((FrameLayout.LayoutParams)ll.LayoutParameters).Height,
                    });
                    _playerIcons.Add(ll);
                    playerIndex++;
                }
            }
        }

        /// <summary>
        /// Stacks one separator and one substitute view per entry in Substitutes, starting 70 dp
        /// from the top.
        /// </summary>
        private void RenderSubs(FrameLayout containerView)
        {
            var topMargin = CustomAndroidUtils.PxFromDp(Activity, 70);

            var i = 0;
            _separators = new List<LinearLayout>();
            _substituteIcons = new List<LinearLayout>();
            SubPositions = new List<PlayerIconPosition>();

            foreach (var substitute in MatchLineUpWidgetViewModel.Substitutes)
            {
                var separator = new LinearLayout(Activity);

                separator.SetBackgroundResource(Resource.Color.match_prep_separator);
                var lp = new FrameLayout.LayoutParams(CustomAndroidUtils.PxFromDp(Activity, _leftBarWidth), CustomAndroidUtils.PxFromDp(Activity, 1));
                // A left margin of the full width less the bar width puts the 1 dp separator flush
                // with the right edge.
                lp.SetMargins(_viewWidth - lp.Width, topMargin, 0, 0);
                separator.LayoutParameters = lp;
                _separators.Add(separator);

                var ll = LineUp.SubViews.GetSubstituteView(this, Activity, _viewWidth, topMargin, i, substitute, _leftBarWidth);


                containerView.AddView(separator);
                containerView.AddView(ll);
                _substituteIcons.Add(ll);

                //smaller for mobile
                if (Session.Instance.IsTablet)
                {
                    // Each slot is 52 dp tall on tablets and 40 dp on phones; with 3 phone
                    // substitutes at density 2 the separators sit at 140, 220 and 300 px.
                    topMargin += CustomAndroidUtils.PxFromDp(Activity, 52);
                }
                else
                {
                    topMargin += CustomAndroidUtils.PxFromDp(Activity, 40);
                }

                // Bottom uses the already advanced topMargin, so each slot spans from its own
                // separator down to the next, across the full bar width.
                SubPositions.Add(new PlayerIconPosition
                {
                    Left = lp.LeftMargin,
                    Top = lp.TopMargin,
                    Right = lp.LeftMargin + lp.Width,
                    Bottom = topMargin,
                });
                i++;
            }
        }


        /// <summary>
        /// x and y are the centre of the dropped icon in container coordinates. Dropping left of
        /// the pitch's right edge tests against the starters; anything further right tests against
        /// the substitute slots.
        /// </summary>
        private void SwapPlayers(bool isSub, int firstPlayerPos, int x, int y)
        {
            var newX = x;
            // The test point for the pitch is moved down half an icon height.
            var newY = y + _iconHeight / 2;

            if (x < (_pitchWidth + _pitchMarginLeft))
            {
                var idx = 0;
                foreach (var pos in PlayerPositions)
                {
                    if (pos.Left < newX && pos.Right > newX && pos.Top < newY && pos.Bottom > newY)
                    {
                        // A starter dropped back onto its own slot changes nothing, while a
                        // substitute dropped on any starter swaps.
                        if (isSub || idx != firstPlayerPos)
                        {
                            _vibrator.Vibrate(100);
                            MatchLineUpWidgetViewModel.SwapPlayers(isSub, false, firstPlayerPos, idx);
                            ClearPlayerIcons();
                            RenderLineUp();
                            // Animation must come after RenderLineUp, because it indexes into the
                            // icon lists that the redraw has just rebuilt.
                            AnimatePlayers(isSub, false, firstPlayerPos, idx);
                        }
                        break;
                    }
                    idx++;
                }
            }
            else
            {
                newY = y;
                // A substitute dropped on the bar does nothing; only a starter may be swapped with
                // a substitute slot.
                if (isSub)
                {
                    return;
                }
                var idx = 0;
                foreach (var pos in SubPositions)
                {
                    if (pos.Left < newX && pos.Right > newX && pos.Top < newY && pos.Bottom > newY)
                    {
                        _vibrator.Vibrate(100);
                        MatchLineUpWidgetViewModel.SwapPlayers(false, true, firstPlayerPos, idx);
                        ClearPlayerIcons();
                        RenderLineUp();
                        AnimatePlayers(isSub, true, firstPlayerPos, idx);
                        break;
                    }
                    idx++;
                }
            }
        }

        /// <summary>
        /// Removes all player, substitute and separator views from the container and nulls their
        /// lists; needs a non-null View.
        /// </summary>
        public void ClearPlayerIcons()
        {
            var v = View.FindViewById<FrameLayout>(Resource.Id.substituteBackground);
            if (_playerIcons != null)
            {
                foreach (var ll in _playerIcons)
                {
                    v.RemoveView(ll);
                }
                _playerIcons = null;
            }

            if(_substituteIcons != null)
            {
                foreach (var ll in _substituteIcons)
                {
                    v.RemoveView(ll);
                }
                _substituteIcons = null;
            }
            
            if(_separators != null)
            {
                foreach (var ll in _separators)
                {
                    v.RemoveView(ll);
                }
                _separators = null;
            }
            GC.Collect();
        }

        #region IOnTouchListener Implementation

        /// <summary>
        /// Drag state set on the Down event: the dragged view, the touch point inside it, and its
        /// position before the drag.
        /// </summary>
        View _dragView;
        int _dragStartX;
        int _dragStartY;
        int _startX;
        int _startY;


        /// <summary>
        /// Consumes every touch by returning true. Up and Move read _dragView, so they depend on a
        /// Down having reached this listener first.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            var screenPos = new int[2];
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _vibrator.Vibrate(100);
                    _dragView = v;
                    v.BringToFront();
                    _startX = (int)v.GetX();
                    _startY = (int)v.GetY();
                    _dragStartX = (int)(e.GetX());
                    _dragStartY = (int)(e.GetY());
                    break;
                case MotionEventActions.Up:
                    var halfWidth = _dragView.Width/2;
                    var halfHeight = _dragView.Height/2;
                    // A tag starting with 's' marks a substitute; any other first letter, such as
                    // the 'l' given to starters, marks a pitch player. The rest of the tag is the
                    // list index.
                    var isSub = (((string)_dragView.Tag)[0] == 's');
                    var firstPlayerPos = Convert.ToInt32(((string)_dragView.Tag).Substring(1));
                    // Passes the centre of the icon where it was dropped, using its position and
                    // half its size.
                    SwapPlayers(isSub, firstPlayerPos,(int)(v.GetX() + halfWidth), (int)(v.GetY()+halfHeight));

                    // Puts the dragged view back where the drag began, whether or not a swap
                    // happened.
                    _dragView.SetX(_startX);
                    _dragView.SetY(_startY);

                    break;
                case MotionEventActions.Move:

                    _dragView.SetX(e.RawX);
                    _dragView.SetY(e.RawY);
                    

                    //Just because the dragged view is higher up the view tree hierachy (belongs to another view)
                    //We need to work out the difference to its parent so that our x and y can be relative as opposed
                    //to absolute
                    v.GetLocationOnScreen(screenPos);
                    var offsetX = screenPos[0] - (int)v.GetX();
                    var offsetY = screenPos[1] - (int)v.GetY();

                    var x = (int)e.RawX;
                    var y = (int)e.RawY;
                    // Subtracting the offset turns raw screen coordinates into coordinates
                    // relative to the view's parent.
                    x = x - offsetX;
                    y = y - offsetY;
      
                    // Subtracting the grab point keeps the spot the finger first touched under the
                    // finger while dragging.
                    x = x - _dragStartX;
                    y = y - _dragStartY;
      
                    v.SetX(x);
                    v.SetY(y);

                    break;
            }
            // true if handled the event
            return true;
        }

        /// <summary>
        /// Starts the grow-fade animation on both swapped icons; isSub picks the list for playerA
        /// and reverse picks the list for playerB.
        /// </summary>
        private void AnimatePlayers(bool isSub, bool reverse, int playerA, int playerB)
        {
            var playerAScaleUp = AnimationUtils.LoadAnimation(global::Android.App.Application.Context, Resource.Animation.grow_fade);
            var playerBScaleUp = AnimationUtils.LoadAnimation(global::Android.App.Application.Context, Resource.Animation.grow_fade);

            if (!isSub)
            {
                _playerIcons[playerA].StartAnimation(playerAScaleUp);
            }
            else
            {
                _substituteIcons[playerA].StartAnimation(playerAScaleUp);
            }

            if (!reverse)
            {
                _playerIcons[playerB].StartAnimation(playerBScaleUp);
            }
            else
            {
                _substituteIcons[playerB].StartAnimation(playerBScaleUp);
            }
            
        }

        #endregion
    }
}

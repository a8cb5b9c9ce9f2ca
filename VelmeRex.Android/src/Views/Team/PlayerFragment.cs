/*
 * Fragment for editing a player and the player's photo. When its view is created, it subscribes on
 * the main thread to PlayerUpdatedMessage to refresh the photo, wires the photo buttons to
 * PhotoCommand, and wires save to either create or save the player. It also sizes the view to the
 * full screen width on phones, or to a 0.35 layout weight on tablets. LoadPlayer fills the view
 * model, shows the view and loads the photo from players/<id>.jpg in the file store. OnDestroy
 * drops the subscription.
 */
using System.IO;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Cirrious.MvvmCross.Plugins.File;
using Cirrious.MvvmCross.Plugins.Messenger;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.ViewModels.Team;
using Android.Runtime;
using com.refractored.fab;
using Cirrious.CrossCore;
using Mvx = Cirrious.CrossCore.Mvx;

namespace VelmeRex.Android.Views.Team
{
    [Register("VelmeRex.Android.Views.Fragments.Teams.PlayerFragment")]
    public class PlayerFragment : MvxFragment
    {
        #region Constructor
        public PlayerFragment()
        {
        }

        #endregion

        /// <summary>
        /// Kept for the fragment's lifetime, because an MvvmCross messenger subscription ends once
        /// its token is no longer referenced.
        /// </summary>
        private MvxSubscriptionToken _playerImageToken;
        private IMvxMessenger _mvxMessenger;

        #region Properties

        /// <summary>
        /// If this is set before the view is created, the new view starts invisible and the flag is
        /// cleared, so it affects one creation only. LoadPlayer and LoadPlayerImage make the view
        /// visible again.
        /// </summary>
        public bool ShouldHideView { get; set; }

        #endregion

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.PlayerFragment, null);

            _mvxMessenger = Mvx.Resolve<IMvxMessenger>();

            // Each message reloads the photo of the player currently held by the view model,
            // whichever player the message was about.
            _playerImageToken = _mvxMessenger.SubscribeOnMainThread<PlayerUpdatedMessage>(x => HandlePhotoUpdated());

            view.FindViewById<FloatingActionButton>(Resource.Id.player_camera).Click += (sender, args) => { ((PlayerViewModel)ViewModel).PhotoCommand.Execute(); };

            view.FindViewById<FloatingActionButton>(Resource.Id.player_image).Click += (sender, args) => { ((PlayerViewModel)ViewModel).PhotoCommand.Execute(); };

            view.FindViewById<Button>(Resource.Id.player_save).Click += (sender, args) =>
            {
                //Create new player
                var result = ((PlayerViewModel)ViewModel).IsNewPlayer ? ((PlayerViewModel)ViewModel).Create() : ((PlayerViewModel)ViewModel).Save();

                //After saving - if we are on mobile - go back to the players view - otherwise
                //leave the fragment in add state
                if (result && Session.Instance.IsTablet == false)
                    Activity.OnBackPressed();
            };

            var metrics = new DisplayMetrics();
            Activity.WindowManager.DefaultDisplay.GetMetrics(metrics);
            var width = metrics.WidthPixels;

            LinearLayout.LayoutParams layoutParams;

            // On phones the fragment is exactly the screen width in pixels. On tablets it takes a
            // 0.35 weight, which only works when the parent is a LinearLayout.
            if (Session.Instance.IsTablet)
                layoutParams = new LinearLayout.LayoutParams(
                                    ViewGroup.LayoutParams.MatchParent,
                                    ViewGroup.LayoutParams.MatchParent, .35f);
            else
                layoutParams = new LinearLayout.LayoutParams(
                                    width,
                                    ViewGroup.LayoutParams.MatchParent);

            view.LayoutParameters = layoutParams;

            if (ShouldHideView)
            {
                view.Visibility = ViewStates.Invisible;
                ShouldHideView = false;
            }

            return view;
        }

        /// <summary>
        /// This method uses View, so it may only be called after OnCreateView has run. An id of -1
        /// stands for a player who is not yet saved.
        /// </summary>
        public void LoadPlayer(int playerId)
        {
            ((PlayerViewModel)ViewModel).LoadPlayer(playerId);

            //Hack - to ensure that - when a player's image is deleted then a new player added
            //the image doesnt display on the newly added player
            if (playerId == -1)
            {
                var fileStore = Mvx.Resolve<IMvxFileStore>();
                // For id -1 the file is players/-1.jpg, so a photo left under that id from an
                // earlier new player is deleted before display.
                var fileName = Path.Combine("players", playerId + ".jpg");
                if (fileStore.Exists(fileName))
                    fileStore.DeleteFile(fileName);
            }

            View.Visibility = ViewStates.Visible;

            LoadPlayerImage(playerId);
        }

        private void LoadPlayerImage(int id)
        {
            //Update image
            var fileStore = Mvx.Resolve<IMvxFileStore>();
            var fileName = Path.Combine("players", id + ".jpg");
            if (fileStore.Exists(fileName))
            {
                //Setup image
                var nativeImg = BitmapFactory.DecodeFile(fileStore.NativePath(fileName));
                View.FindViewById<ImageView>(Resource.Id.player_image).SetImageBitmap(nativeImg);
                View.FindViewById<ImageView>(Resource.Id.player_image).SetScaleType(ImageView.ScaleType.CenterCrop);
                // Dispose releases only the managed handle; the ImageView still holds the bitmap
                // it was given.
                nativeImg.Dispose();

                ((PlayerViewModel)ViewModel).HasPlayerPhoto = true;
            }
            else
                ((PlayerViewModel)ViewModel).HasPlayerPhoto = false;

            View.Visibility = ViewStates.Visible;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Nothing was subscribed if the view was never created.
            _mvxMessenger?.Unsubscribe<PlayerUpdatedMessage>(_playerImageToken);
            _playerImageToken?.Dispose();
        }

        private void HandlePhotoUpdated()
        {
            // When the view model holds no player yet, the message is ignored.
            if (((PlayerViewModel) ViewModel).Player != null)
                LoadPlayerImage(((PlayerViewModel) ViewModel).Player.Id);
        }

        public void ResetScrollView()
        {
            // Scrolls the player's details back to the top. The view must already exist when this
            // is called.
            View.FindViewById<ScrollView>(Resource.Id.player_scroll).ScrollTo(0, 0);
        }
    }
}

/*
 * Lists opponents so one can be picked for a match, and lets the user add, edit or long-press
 * them. List item bindings run through the value converters here, which turn each Opponent into a
 * command that publishes a click message through the MvvmCross messenger. The activity subscribes
 * to those messages on the main thread and turns them into a selection, a call to one of the view
 * model's item commands, or a toast after an add or save. Subscriptions are made in OnCreate and
 * released in OnDestroy, and the list is reloaded on every resume.
 */
using Android.App;
using Android.OS;
using VelmeRex.Android.Views.Base;
using VelmeRex.Core.ViewModels.Matches.Opponents;
using Android.Views;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore.Converters;
using System;
using System.Windows.Input;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.CrossCore;
using Android.Support.V7.Widget;
using VelmeRex.Core.Models;
using VelmeRex.Core.Messages;

namespace VelmeRex.Android.Views.Matches.Opponents
{
	[Activity()]
    public class OpponentsView : MvxActionBarActivity
    {
        /// <summary>
        /// The tokens are kept in fields because MvvmCross messenger subscriptions are weak by
        /// default and stay alive only while their token is referenced.
        /// </summary>
        IMvxMessenger _messenger;
        MvxSubscriptionToken _opponentToken;
        MvxSubscriptionToken _opponentEditToken;
        MvxSubscriptionToken _opponentLongToken;
        MvxSubscriptionToken _addedToken;
        MvxSubscriptionToken _savedToken;

        public OpponentsView()
        {
        }

        protected OpponentsViewModel OpponentsViewModel
        {
            get { return ViewModel as OpponentsViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _messenger = Mvx.Resolve<IMvxMessenger>();

            // Tablets get a layout of their own, and both layouts must contain the toolbar and
            // add-button ids looked up below.
            if (Core.Infrastructure.Session.Instance.IsTablet)
                SetContentView(Resource.Layout.OpponentsView_Tablet);
            else
                SetContentView(Resource.Layout.OpponentsView);

            var toolbar = FindViewById<Toolbar>(Resource.Id.OpponentsView_Toolbar);
            SetSupportActionBar(toolbar);

            FindViewById<com.refractored.fab.FloatingActionButton>(Resource.Id.OpponentsView_Add).Click += OpponentsView_Click;

            // The view model registers here and unregisters in OnDestroy, so it gets messages for
            // the activity's whole lifetime, not just while the screen is visible.
            OpponentsViewModel.RegisterForMessages();

            // SubscribeOnMainThread delivers each message on the UI thread, so the handlers can
            // touch views and navigate directly.
            _opponentToken = _messenger.SubscribeOnMainThread<OpponentClickedMessage>(OpponentClicked);
            _opponentEditToken = _messenger.SubscribeOnMainThread<OpponentEditClickedMessage>(OpponentEditClicked);
            _opponentLongToken = _messenger.SubscribeOnMainThread<OpponentLongClickedMessage>(OpponentLongClicked);
            _addedToken = _messenger.SubscribeOnMainThread<OpponentAddedMessage>(OnAdded);
            _savedToken = _messenger.SubscribeOnMainThread<OpponentSavedMessage>(OnSaved);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            OpponentsViewModel.UnregisterForMessages();

            // The Dispose calls below release each token as well.
            _messenger.Unsubscribe<OpponentClickedMessage>(_opponentToken);
            _messenger.Unsubscribe<OpponentEditClickedMessage>(_opponentEditToken);
            _messenger.Unsubscribe<OpponentLongClickedMessage>(_opponentLongToken);
            _messenger.Unsubscribe<OpponentAddedMessage>(_addedToken);
            _messenger.Unsubscribe<OpponentSavedMessage>(_savedToken);

            _opponentToken.Dispose();
            _opponentEditToken.Dispose();
            _opponentLongToken.Dispose();
            _addedToken.Dispose();
            _savedToken.Dispose();
        }

        private void OpponentClicked(OpponentClickedMessage message)
        {
            // The Sender of a click message is the Opponent captured by the converter. It is
            // republished as the selection and tracked as an analytics event with an empty label,
            // and the screen then closes.
            _messenger.Publish(new OpponentSelectedMessage((Opponent)message.Sender));
            Mvx.Resolve<Core.Services.NativeResolver.INativeResolverService>().TrackEvent("ActionSelectOpponent", string.Empty);
            OnBackPressed();
        }

        private void OpponentEditClicked(OpponentEditClickedMessage message)
        {
            // Edit and long clicks pass the same Opponent to the view model's commands, which
            // decide what happens next.
            OpponentsViewModel.ItemClickCommand.Execute((Opponent)message.Sender);
        }

        private void OpponentLongClicked(OpponentLongClickedMessage message)
        {
            OpponentsViewModel.ItemLongClickCommand.Execute((Opponent)message.Sender);
        }

        private void OpponentsView_Click(object sender, EventArgs e)
        {
            OpponentsViewModel.AddOpponent();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Runs after OnCreate and again each time the activity returns to the foreground, so
            // the list is loaded fresh; CurrentOpponentId is passed back in.
            OpponentsViewModel.LoadData(OpponentsViewModel.CurrentOpponentId);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                default:
                    OnBackPressed();
                    break;
            }

            return true;
        }

		private void OnAdded(OpponentAddedMessage message)
		{
			// Messages can arrive after the activity is destroyed or while its view model is null,
			// so both are checked. Any exception while showing the toast is swallowed and never
			// reaches the publisher.
			if (!IsDestroyed)
			{
				if (OpponentsViewModel != null)
				{
                    try
                    {
                        var textService = Mvx.Resolve<Core.Services.TextService.ITextService>();
						Core.Infrastructure.Session.Instance.ShowToast(textService.GetLocalizedText("Saved"), OpponentsViewModel.OpponentAddedText);
                    }
					catch(Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// Same guards as OnAdded, showing the view model's saved text instead.
		/// </summary>
		private void OnSaved(OpponentSavedMessage message)
		{
			if (!IsDestroyed)
			{
				if (OpponentsViewModel != null)
				{
					try
                    {
                        var textService = Mvx.Resolve<Core.Services.TextService.ITextService>();
                        Core.Infrastructure.Session.Instance.ShowToast(textService.GetLocalizedText("Saved"), OpponentsViewModel.OpponentSavedText);
					}
                    catch (Exception)
                    {
                    }
                }
			}
		}
    }

    /// <summary>
    /// Convert runs when a list item is bound and returns a new command that captures that item's
    /// Opponent. Executing the command resolves the messenger and publishes an
    /// OpponentClickedMessage.
    /// </summary>
    public class OpponentClickedValueConverter : MvxValueConverter<Opponent, ICommand>
    {
        public OpponentClickedValueConverter()
        {
        }

        protected override ICommand Convert (Opponent opponent, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return new MvxCommand(() => 
            {
                IMvxMessenger messenger = Mvx.Resolve<IMvxMessenger>();
                messenger.Publish(new OpponentClickedMessage(opponent));
            });
        }
    }

    /// <summary>
    /// Same pattern as OpponentClickedValueConverter, but it publishes an edit message.
    /// </summary>
    public class OpponentEditClickedValueConverter : MvxValueConverter<Opponent, ICommand>
    {
        public OpponentEditClickedValueConverter()
        {
        }

        protected override ICommand Convert(Opponent opponent, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return new MvxCommand(() =>
            {
                IMvxMessenger messenger = Mvx.Resolve<IMvxMessenger>();
                messenger.Publish(new OpponentEditClickedMessage(opponent));
            });
        }
    }

    /// <summary>
    /// Same pattern again, but it publishes a long-click message.
    /// </summary>
    public class OpponentLongClickedValueConverter : MvxValueConverter<Opponent, ICommand>
    {
        public OpponentLongClickedValueConverter()
        {
        }

        protected override ICommand Convert(Opponent opponent, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return new MvxCommand(() =>
            {
                IMvxMessenger messenger = Mvx.Resolve<IMvxMessenger>();
                messenger.Publish(new OpponentLongClickedMessage(opponent));
            });
        }
    }

    /// <summary>
    /// These messages carry only their Sender, which is the Opponent, and the handlers above cast
    /// Sender back to Opponent.
    /// </summary>
    public class OpponentClickedMessage : MvxMessage
    {
        public OpponentClickedMessage(object sender) : base(sender)
        {
        }
    }

    public class OpponentEditClickedMessage : MvxMessage
    {
        public OpponentEditClickedMessage(object sender) : base(sender)
        {
        } 
    }

    public class OpponentLongClickedMessage : MvxMessage
    {
        public OpponentLongClickedMessage(object sender) : base(sender)
        {
        }
    }
}

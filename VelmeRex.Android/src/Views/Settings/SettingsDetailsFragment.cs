/*
 * Shows the settings detail pane, inflated with MvvmCross bindings, which has three sections: team
 * defaults, version and data tools. OnCreateView wires the spinners and buttons so that each
 * selection writes straight into the view model's Team. Save persists the data and goes back
 * through SettingsView, which the host must set beforehand. LoadSection loads the view model's
 * data and then shows one section's layout; for team defaults it also moves the spinners to the
 * stored values. On tablets the first section loads as soon as the fragment starts.
 */
using System;

using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using global::Android.Content;
using global::Android.Content.PM;
using global::Android.Util;
using global::Android.Views;
using global::Android.Widget;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.ViewModels.Settings;

namespace VelmeRex.Android.Views.Settings
{
    public class SettingsDetailsFragment : MvxFragment, AdapterView.IOnItemSelectedListener
    {
        /// <summary>
        /// Set by the host activity; the Save button calls its OnBackPressed, so it must be
        /// assigned before Save is tapped.
        /// </summary>
        public SettingsView SettingsView;

        public SettingsDetailsFragment()
        {
        }

        protected SettingsDetailViewModel SettingsDetailViewModel
        {
            get
            {
                return this.ViewModel as SettingsDetailViewModel;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            // The base result is discarded; the view returned is the one inflated with bindings to
            // this fragment's view model.
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.Settings_Details, null);

            // Version number
            PackageInfo pInfo = Activity.ApplicationContext.PackageManager.GetPackageInfo(Activity.ApplicationContext.PackageName, 0);
            string version = pInfo.VersionName;
            view.FindViewById<TextView>(Resource.Id.txtDetailsVersionNumber).Text = version;

            // Visit Website Button
            view.FindViewById<LinearLayout>(Resource.Id.settingsDetailsWebsiteLayout).Click += settingsDetailWebsite_Click;
            // Nr of players spinner
            view.FindViewById<MvxSpinner>(Resource.Id.settingsDetailsMatchSpinner).ItemSelected += NrOfPlayers_ItemSelected;
            // Half duration spinner
            view.FindViewById<MvxSpinner>(Resource.Id.settingsDetailsHalfDurationSpinner).ItemSelected += HalfDuration_ItemSelected;
            // Fill Database Button
            view.FindViewById<LinearLayout>(Resource.Id.settingsDetailsBtnFillDb).Click += settingsDetailFillDatabase_Click;
            // Wipe Database Button
            view.FindViewById<LinearLayout>(Resource.Id.settingsDetailsBtnDBWipe).Click += settingsDetailsBtnDBWipe_Click;

            // View Size
            var metrics = new DisplayMetrics();
            Activity.WindowManager.DefaultDisplay.GetMetrics(metrics);
            var width = metrics.WidthPixels;
            // On tablets the pane takes a 0.35 share of the parent's weighted width; on phones it
            // spans exactly one screen width in pixels.
            if (Session.Instance.IsTablet)
            {
                view.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, (float)0.35);
            }
            else
            {
                view.LayoutParameters = new LinearLayout.LayoutParams(width, LinearLayout.LayoutParams.MatchParent);
            }

            // Save button
            view.FindViewById<Button>(Resource.Id.settingsDetailsSave).Click += delegate
                                                                            {
                                                                                // Saving first stores the Team values that the
                                                                                // spinner handlers wrote, before the host navigates
                                                                                // back.
                                                                                SettingsDetailViewModel.SaveData();
                                                                                this.SettingsView.OnBackPressed();
                                                                            };

            // The fragment itself handles the temperature spinner through OnItemSelected, while
            // the other spinners use events.
            view.FindViewById<MvxSpinner>(Resource.Id.settingsDetailsTemperatureSpinner).OnItemSelectedListener = this;
            view.FindViewById<MvxSpinner>(Resource.Id.settingsDetailsHalfDurationSpinner).ItemSelected +=
                (sender, e) =>
                {
                    // LoadSection matches the entries against seconds / 60, so the entries are
                    // minutes: choosing 45 stores 2700 seconds. This handler is added after
                    // HalfDuration_ItemSelected, so it runs second on each selection and its value
                    // is the one kept.
                    SettingsDetailViewModel.Team.DefaultHalfDurationInSeconds = SettingsDetailViewModel.HalfDurationValues[e.Position] * 60;
                };

            return view;
        }

        #region Event Handler

        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            // Position 0 maps to Celsius and every other position to Fahrenheit, matching the
            // SetSelection(1) that LoadSection uses for Fahrenheit.
            if (position == 0)
            {
                SettingsDetailViewModel.Team.TemperatureUnit = Core.Models.TemperatureUnit.Celcius;
            }
            else
            {
                SettingsDetailViewModel.Team.TemperatureUnit = Core.Models.TemperatureUnit.Fahrenheit;
            }
        }

        /// <summary>
        /// Clearing the selection leaves the stored unit unchanged.
        /// </summary>
        public void OnNothingSelected(AdapterView parent)
        {
        }

        public override void OnStart()
        {
            base.OnStart();

            // On tablets the first section loads each time the fragment starts; on phones a
            // section loads only when LoadSection is called from outside.
            if (Session.Instance.IsTablet)
            {
                LoadSection(0);
            }
        }

        void NrOfPlayers_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The spinner position indexes NrOfPlayerValues, so the spinner's items and this list
            // must be in the same order.
            SettingsDetailViewModel.Team.NrOfPlayers = SettingsDetailViewModel.NrOfPlayerValues[e.Position];
        }

        void HalfDuration_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Stores the raw entry from HalfDurationValues; the lambda added in OnCreateView then
            // runs for the same selection.
            SettingsDetailViewModel.Team.DefaultHalfDurationInSeconds = SettingsDetailViewModel.HalfDurationValues[e.Position];
        }

        void settingsDetailWebsite_Click(object sender, EventArgs e)
        {
            // ActionView with an http URI lets the system choose a browser app to open it.
            global::Android.Net.Uri uri = global::Android.Net.Uri.Parse("http://www.teamstats.example");
            Intent launchBrowser = new Intent(Intent.ActionView, uri);
            StartActivity(launchBrowser);
        }

        void settingsDetailFillDatabase_Click(object sender, EventArgs e)
        {
            // Both data actions call the view model straight away, with no confirmation step in
            // this fragment.
            SettingsDetailViewModel.FillDatabaseWithDummyData();
        }

        void settingsDetailsBtnDBWipe_Click(object sender, EventArgs e)
        {
            SettingsDetailViewModel.WipeDatabase();
        }

        #endregion

        #region Methods

        /// <summary>
        /// async void: exceptions from LoadData are not returned to the caller; when View is gone
        /// by the time the await resumes, nothing is shown.
        /// </summary>
        public async void LoadSection(int section)
        {
            // Set before the await, so the view model holds the requested index while its data
            // loads.
            SettingsDetailViewModel.SectionIndex = section;
            await SettingsDetailViewModel.LoadData();
            // The screen may have been left while the data loaded.
            if (View == null)
                return;

            switch (section)
            {
                case 0:
                    if (SettingsDetailViewModel.Team.TemperatureUnit == Core.Models.TemperatureUnit.Fahrenheit)
                    {
                        View.FindViewById<MvxSpinner>(Resource.Id.settingsDetailsTemperatureSpinner).SetSelection(1);
                    }

                    View.FindViewById<LinearLayout>(Resource.Id.settingsDetailsTeamLayout).Visibility = ViewStates.Visible;
                    View.FindViewById<LinearLayout>(Resource.Id.settingsDetailsVersionLayout).Visibility = ViewStates.Gone;
                    View.FindViewById<LinearLayout>(Resource.Id.settingsDetailsDataLayout).Visibility = ViewStates.Gone;

                    // count is the position being checked. The spinner is set to each position
                    // whose value equals the stored one, so a stored value missing from the list
                    // leaves the spinner where it was.
                    var count = 0;
                    foreach (var nrOfPlayer in SettingsDetailViewModel.NrOfPlayerValues)
                    {
                        if (nrOfPlayer == SettingsDetailViewModel.Team.NrOfPlayers)
                        {
                            View.FindViewById<MvxSpinner>(Resource.Id.settingsDetailsMatchSpinner).SetSelection(count);
                        }

                        count++;
                    }

                    count = 0;
                    foreach (var halfDuration in SettingsDetailViewModel.HalfDurationValues)
                    {
                        // Stored seconds are turned into minutes before matching: 2700 / 60 = 45
                        // selects the entry 45.
                        if (halfDuration == SettingsDetailViewModel.Team.DefaultHalfDurationInSeconds / 60)
                        {
                            View.FindViewById<MvxSpinner>(Resource.Id.settingsDetailsHalfDurationSpinner).SetSelection(count);
                        }

                        count++;
                    }

                    break;
                // Cases 1 and 2 show only the version layout or only the data layout; any other
                // index changes nothing after loading.
                case 1:
                    View.FindViewById<LinearLayout>(Resource.Id.settingsDetailsTeamLayout).Visibility = ViewStates.Gone;
                    View.FindViewById<LinearLayout>(Resource.Id.settingsDetailsVersionLayout).Visibility = ViewStates.Visible;
                    View.FindViewById<LinearLayout>(Resource.Id.settingsDetailsDataLayout).Visibility = ViewStates.Gone;

                    break;
                case 2:
                    View.FindViewById<LinearLayout>(Resource.Id.settingsDetailsTeamLayout).Visibility = ViewStates.Gone;
                    View.FindViewById<LinearLayout>(Resource.Id.settingsDetailsVersionLayout).Visibility = ViewStates.Gone;
                    View.FindViewById<LinearLayout>(Resource.Id.settingsDetailsDataLayout).Visibility = ViewStates.Visible;
                    break;
            }
        }
        #endregion
    }
}

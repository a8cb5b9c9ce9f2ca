/*
 * Exercises the squad on the team tab. Each test empties the database, saves a team and the given
 * players, and starts the app. It then taps the tab's add, save and camera buttons, or runs the
 * list's item-click and delete commands on the main thread. Dialog answers are queued ahead of
 * time in RecordingUserDialogs.Answers, and picture streams in MvxPictureChooserTask.Queued.
 * Results are read back from the list and player view models, the database, messenger messages,
 * and photo files in the file store's players folder. The list reloads off the main thread, so
 * checks on it wait with AppFixture.WaitFor.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Acr.UserDialogs;
using Android.App;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.Plugins.File;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.Plugins.PictureChooser;
using VelmeRex.Android.Views.Team;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.ViewModels.Team;
using Xunit;

namespace VelmeRex.Tests
{
    /// <summary>The squad: the team tab's list (TeamsMainFragment) and its player pane (PlayerFragment).</summary>
    [Collection("App")]
    public class SquadTests
    {
        /// <summary>
        /// Shared app host from the "App" collection fixture.
        /// </summary>
        private readonly AppFixture _app;

        public SquadTests(AppFixture app) { _app = app; }

        /// <summary>A saved team and these players, the app started: the team tab (TeamView) has loaded its list.</summary>
        private TeamViewModel StartTeamTab(params Player[] players)
        {
            // Cleared so that a picture stream left queued by an earlier test is not picked up
            // here.
            MvxPictureChooserTask.Queued.Clear();
            AppFixture.EmptyDatabase();
            // TestData.Team saves the team row; the players are inserted afterwards but before the
            // start, so the list loads them when the tab opens.
            TestData.Team();
            Insert(players);
            return Assert.IsType<MainViewModel>(_app.Start()).TeamsViewModel;
        }

        /// <summary>A tap on a view of the team tab (its fragments' views are in it), then the main thread runs until idle.</summary>
        private static void Tap(int id) => AppFixture.Tap(id, AppFixture.Tab<TeamView>("child2"));

        /// <summary>A tap on the player in the list (TeamsMainFragment sets the list's ItemClick).</summary>
        private static void TapPlayer(Player player)
            => AppFixture.OnMainThread(() => AppFixture.Tab<TeamView>("child2").FindViewById<MvxListView>(VelmeRex.Android.Resource.Id.teamsItemsTeam).ItemClick.Execute(player));

        /// <summary>
        /// Inserts each given player as is; with no arguments nothing is written.
        /// </summary>
        private static void Insert(params Player[] players)
        {
            foreach (var player in players)
                DatabaseHelper.Instance.Connection.Insert(player);
        }

        /// <summary>
        /// A player's photo is stored as its id plus ".jpg" in the players folder of the native
        /// file store; a player not yet saved uses id -1.
        /// </summary>
        private static string PhotoPath(int id) => Path.Combine(Mvx.Resolve<IMvxFileStore>().NativePath("players"), id + ".jpg");

        [Fact]
        public void CoachAddsEditsAndDeletesAPlayer()
        {
            var team = StartTeamTab();
            var list = team.TeamsMainViewModel;
            Assert.True(list.NoPlayers);
            var messages = new List<string>();
            // Each PlayerUpdatedMessage carries a string sender of the form kind, bar, text,
            // collected in order. The token is disposed at the end so the subscription does not
            // outlive the test.
            var token = Mvx.Resolve<IMvxMessenger>().Subscribe<PlayerUpdatedMessage>(m => messages.Add((string)m.Sender));

            // The add button: a new player with the first free number.
            var pane = team.PlayerViewModel;
            Tap(VelmeRex.Android.Resource.Id.myfab);
            Assert.True(pane.IsNewPlayer);
            // With no players, the first free number is 1.
            Assert.Equal(1, pane.Player.Number);
            // A name of spaces only is rejected with an alert, and no message is published.
            pane.Player.Name = "  ";
            Tap(VelmeRex.Android.Resource.Id.player_save);
            Assert.Equal("Please enter the player's name.", RecordingUserDialogs.Shown.OfType<RecordingUserDialogs.AlertRecord>().Single().Message);
            Assert.Empty(messages);

            pane.Player.Name = " Zoe ";
            pane.Player.Number = 9;
            pane.Player.IsStriker = true;
            pane.Player.IsMidfielder = true;
            Tap(VelmeRex.Android.Resource.Id.player_save);
            // The single message reports an addition; the name's surrounding spaces are expected
            // to be trimmed.
            Assert.Equal(new[] { "Added|The player has been added." }, messages);
            // TeamsMainFragment reloads the list on each player message, off the main thread.
            AppFixture.WaitFor(() => list.Players.Count == 1);
            var saved = Assert.Single(list.Players);
            // Only the two roles that were set are true; defender and goalie stay false.
            Assert.Equal(("Zoe", 9, true, true, false, false), (saved.Name, saved.Number, saved.IsStriker, saved.IsMidfielder, saved.IsDefender, saved.IsGoalie));

            // A tap on the player in the list, then save.
            TapPlayer(saved);
            // Picking an existing player puts the pane in edit mode, so saving reports "Saved"
            // instead of "Added".
            Assert.False(pane.IsNewPlayer);
            pane.Player.Number = 10;
            pane.Player.IsGoalie = true;
            Tap(VelmeRex.Android.Resource.Id.player_save);
            Assert.Equal("Saved|The player has been saved.", messages.Last());
            AppFixture.WaitFor(() => list.Players[0].Number == 10);
            Assert.Equal((10, true), (list.Players[0].Number, list.Players[0].IsGoalie));

            // Delete (the list's long click binding), confirmed.
            RecordingUserDialogs.Answers.Enqueue(true);
            // The delete command is what the list's long click is bound to; the queued true
            // confirms the prompt.
            AppFixture.OnMainThread(() => list.DeleteCommand.Execute(list.Players[0]));
            Assert.Equal("Are you sure you want to delete this player?", RecordingUserDialogs.Shown.OfType<ConfirmConfig>().Single().Message);
            Assert.Equal("Deleted|The player has been deleted.", messages.Last());
            AppFixture.WaitFor(() => list.NoPlayers);
            // Deleting only marks the row: it stays in the table with IsDeleted set, while the
            // list, which leaves deleted players out, becomes empty.
            Assert.True(DatabaseHelper.Instance.Connection.Get<Player>(saved.Id).IsDeleted);
            token.Dispose();
        }

        [Fact]
        public void CoachTakesAPhotoForANewPlayerAndLaterDeletesIt()
        {
            var team = StartTeamTab();
            var pane = team.PlayerViewModel;
            Tap(VelmeRex.Android.Resource.Id.myfab);

            // Take a photo, before the player is saved: it waits as -1.jpg.
            MvxPictureChooserTask.Queued.Enqueue(new MemoryStream(new byte[] { 1, 2, 3 }));
            RecordingUserDialogs.Answers.Enqueue(pane.TakePhotoText);
            Tap(VelmeRex.Android.Resource.Id.player_camera);
            var sheet = RecordingUserDialogs.Shown.OfType<ActionSheetConfig>().Single();
            Assert.Equal(new[] { "Take a photo", "Choose a photo" }, sheet.Options.Select(o => o.Text));
            // The new player has no id yet, so the picture is written under id -1.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(PhotoPath(-1)));

            pane.Player.Name = "Zoe";
            Tap(VelmeRex.Android.Resource.Id.player_save);
            // Saving moves the picture to the file for the new id and removes the -1 file.
            Assert.False(File.Exists(PhotoPath(-1)));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(PhotoPath(pane.Player.Id)));

            // Choose another from the library, then delete it.
            var id = pane.Player.Id;
            AppFixture.WaitFor(() => team.TeamsMainViewModel.Players.Count == 1);
            TapPlayer(team.TeamsMainViewModel.Players.Single());
            Assert.True(pane.HasPlayerPhoto);
            MvxPictureChooserTask.Queued.Enqueue(new MemoryStream(new byte[] { 4, 5 }));
            RecordingUserDialogs.Answers.Enqueue(pane.SelectPhotoText);
            Tap(VelmeRex.Android.Resource.Id.player_camera);
            // Choosing from the library overwrites the same id's file.
            Assert.Equal(new byte[] { 4, 5 }, File.ReadAllBytes(PhotoPath(id)));

            RecordingUserDialogs.Answers.Enqueue(pane.DeletePhotoText);
            Tap(VelmeRex.Android.Resource.Id.player_camera);
            // Once a photo exists, the sheet is expected to offer the delete option as well.
            Assert.Contains(pane.DeletePhotoText, RecordingUserDialogs.Shown.OfType<ActionSheetConfig>().Last().Options.Select(o => o.Text));
            // The delete option removes the photo file.
            Assert.False(File.Exists(PhotoPath(id)));
        }

        [Fact]
        public void TheListLeavesOutDeletedPlayersAndSortsByNameIgnoringCase()
        {
            var list = StartTeamTab(new Player { Name = "bob", Number = 1 }, new Player { Name = "Carl", Number = 2, IsDeleted = true },
                new Player { Name = "Anna", Number = 3 }, new Player { Name = "Dave", Number = 4 }).TeamsMainViewModel;

            Assert.False(list.NoPlayers);
            // The deleted player is left out, and the rest sort by name ignoring case, so the
            // lowercase name falls between the other two.
            Assert.Equal(new[] { "Anna", "bob", "Dave" }, list.Players.Select(p => p.Name));
        }

        [Fact]
        public void ANewPlayerTakesTheFirstNumberNoPlayerHoldsAndNumberZeroMeansTheSame()
        {
            // Number 1 belongs to a deleted player but still counts as taken, so with 1, 2 and 4
            // held the first free number is 3.
            var team = StartTeamTab(new Player { Name = "Anna", Number = 1, IsDeleted = true }, new Player { Name = "Bob", Number = 2 }, new Player { Name = "Carl", Number = 4 });
            var pane = team.PlayerViewModel;

            Tap(VelmeRex.Android.Resource.Id.myfab);
            Assert.Equal(3, pane.Player.Number);

            pane.Player.Name = "Dave";
            // Number 0 on save means the first free number, which is again 3.
            pane.Player.Number = 0;
            Tap(VelmeRex.Android.Resource.Id.player_save);
            Assert.Equal(3, DatabaseHelper.Instance.Connection.Get<Player>(pane.Player.Id).Number);

            AppFixture.WaitFor(() => team.TeamsMainViewModel.Players.Any(p => p.Name == "Dave"));
            TapPlayer(team.TeamsMainViewModel.Players.Single(p => p.Name == "Dave"));
            // The edited player now holds 3 itself, so 1 to 4 are all taken and 0 becomes 5.
            pane.Player.Number = 0;
            Tap(VelmeRex.Android.Resource.Id.player_save);
            Assert.Equal(5, DatabaseHelper.Instance.Connection.Get<Player>(pane.Player.Id).Number);
        }

        [Fact]
        public void SavingWithoutANameOrDecliningTheDeleteChangesNothing()
        {
            var team = StartTeamTab(new Player { Name = "Anna", Number = 1 });
            var list = team.TeamsMainViewModel;

            TapPlayer(list.Players[0]);
            // A null name is rejected like a blank one, with exactly one alert.
            team.PlayerViewModel.Player.Name = null;
            Tap(VelmeRex.Android.Resource.Id.player_save);
            Assert.Single(RecordingUserDialogs.Shown.OfType<RecordingUserDialogs.AlertRecord>());

            // Declining the confirmation leaves PlayerDeleted false and the row unchanged and not
            // marked deleted.
            RecordingUserDialogs.Answers.Enqueue(false);
            AppFixture.OnMainThread(() => list.DeleteCommand.Execute(list.Players[0]));
            Assert.False(list.PlayerDeleted);
            var saved = DatabaseHelper.Instance.Connection.Table<Player>().Single();
            Assert.Equal(("Anna", false), (saved.Name, saved.IsDeleted));
        }

        [Fact]
        public void ACancelledPictureWritesNothing()
        {
            var team = StartTeamTab(new Player { Name = "Anna", Number = 1 });
            var pane = team.PlayerViewModel;
            TapPlayer(team.TeamsMainViewModel.Players.Single());
            // Counts every player message; a picture flow that ends without a picture is expected
            // to publish none.
            var messages = 0;
            var token = Mvx.Resolve<IMvxMessenger>().Subscribe<PlayerUpdatedMessage>(m => messages++);

            // No stream is queued for either option, and the test expects neither the library nor
            // the camera choice to write a file or publish a message.
            RecordingUserDialogs.Answers.Enqueue(pane.SelectPhotoText);
            Tap(VelmeRex.Android.Resource.Id.player_camera);
            RecordingUserDialogs.Answers.Enqueue(pane.TakePhotoText);
            Tap(VelmeRex.Android.Resource.Id.player_camera);

            Assert.False(File.Exists(PhotoPath(pane.Player.Id)));
            Assert.Equal(0, messages);
            token.Dispose();
        }
    }
}

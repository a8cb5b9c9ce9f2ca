using System.Collections.Generic;
using System.IO;
using System.Linq;
using Acr.UserDialogs;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.File;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.Plugins.PictureChooser;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels.Team;
using Xunit;

namespace VelmeRex.Tests
{
    /// <summary>The squad: the team tab's list (TeamsMainFragment) and its player pane (PlayerFragment).</summary>
    [Collection("App")]
    public class SquadTests
    {
        private readonly AppFixture _app;

        public SquadTests(AppFixture app) { _app = app; }

        /// <summary>A saved team, the app started, and the team tab's view model as TeamView.OnCreate loads it.</summary>
        private TeamViewModel StartTeamTab()
        {
            MvxPictureChooserTask.Queued.Clear();
            var team = _app.StartWithTeam().TeamsViewModel;
            team.TeamsMainViewModel.LoadData();
            return team;
        }

        /// <summary>PlayerFragment.LoadPlayer: a new player's left-over temporary photo is removed first.</summary>
        private static void OpenPlayer(PlayerViewModel player, int id)
        {
            player.LoadPlayer(id);
            if (id == -1 && Mvx.Resolve<IMvxFileStore>().Exists("players/-1.jpg"))
                Mvx.Resolve<IMvxFileStore>().DeleteFile("players/-1.jpg");
        }

        private static void Insert(params Player[] players)
        {
            foreach (var player in players)
                DatabaseHelper.Instance.Connection.Insert(player);
        }

        private static string PhotoPath(int id) => Path.Combine(Mvx.Resolve<IMvxFileStore>().NativePath("players"), id + ".jpg");

        [Fact]
        public void CoachAddsEditsAndDeletesAPlayer()
        {
            var team = StartTeamTab();
            var list = team.TeamsMainViewModel;
            Assert.True(list.NoPlayers);
            var messages = new List<string>();
            var token = Mvx.Resolve<IMvxMessenger>().Subscribe<PlayerUpdatedMessage>(m => messages.Add((string)m.Sender));

            // The add button: a new player with the first free number.
            var pane = team.PlayerViewModel;
            OpenPlayer(pane, -1);
            Assert.True(pane.IsNewPlayer);
            Assert.Equal(1, pane.Player.Number);
            pane.Player.Name = "  ";
            Assert.False(pane.Create());
            Assert.Equal("Please enter the player's name.", RecordingUserDialogs.Shown.OfType<RecordingUserDialogs.AlertRecord>().Single().Message);

            pane.Player.Name = " Zoe ";
            pane.Player.Number = 9;
            pane.Player.IsStriker = true;
            pane.Player.IsMidfielder = true;
            Assert.True(pane.Create());
            Assert.Equal(new[] { "Added|The player has been added." }, messages);
            list.LoadData();
            var saved = Assert.Single(list.Players);
            Assert.Equal(("Zoe", 9, true, true, false, false), (saved.Name, saved.Number, saved.IsStriker, saved.IsMidfielder, saved.IsDefender, saved.IsGoalie));

            // A tap on the player in the list, then save.
            OpenPlayer(pane, saved.Id);
            Assert.False(pane.IsNewPlayer);
            pane.Player.Number = 10;
            pane.Player.IsGoalie = true;
            Assert.True(pane.Save());
            Assert.Equal("Saved|The player has been saved.", messages.Last());
            list.LoadData();
            Assert.Equal((10, true), (list.Players[0].Number, list.Players[0].IsGoalie));

            // Delete, confirmed.
            RecordingUserDialogs.Answers.Enqueue(true);
            list.DeleteCommand.Execute(list.Players[0]);
            Assert.Equal("Are you sure you want to delete this player?", RecordingUserDialogs.Shown.OfType<ConfirmConfig>().Single().Message);
            Assert.Equal("Deleted|The player has been deleted.", messages.Last());
            list.LoadData();
            Assert.True(list.NoPlayers);
            Assert.True(DatabaseHelper.Instance.Connection.Get<Player>(saved.Id).IsDeleted);
            token.Dispose();
        }

        [Fact]
        public void CoachTakesAPhotoForANewPlayerAndLaterDeletesIt()
        {
            var pane = StartTeamTab().PlayerViewModel;
            OpenPlayer(pane, -1);

            // Take a photo, before the player is saved: it waits as -1.jpg.
            MvxPictureChooserTask.Queued.Enqueue(new MemoryStream(new byte[] { 1, 2, 3 }));
            RecordingUserDialogs.Answers.Enqueue(pane.TakePhotoText);
            pane.PhotoCommand.Execute();
            var sheet = RecordingUserDialogs.Shown.OfType<ActionSheetConfig>().Single();
            Assert.Equal(new[] { "Take a photo", "Choose a photo" }, sheet.Options.Select(o => o.Text));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(PhotoPath(-1)));

            pane.Player.Name = "Zoe";
            Assert.True(pane.Create());
            Assert.False(File.Exists(PhotoPath(-1)));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(PhotoPath(pane.Player.Id)));

            // Choose another from the library, then delete it.
            var id = pane.Player.Id;
            OpenPlayer(pane, id);
            Assert.True(pane.HasPlayerPhoto);
            MvxPictureChooserTask.Queued.Enqueue(new MemoryStream(new byte[] { 4, 5 }));
            RecordingUserDialogs.Answers.Enqueue(pane.SelectPhotoText);
            pane.PhotoCommand.Execute();
            Assert.Equal(new byte[] { 4, 5 }, File.ReadAllBytes(PhotoPath(id)));

            RecordingUserDialogs.Answers.Enqueue(pane.DeletePhotoText);
            pane.PhotoCommand.Execute();
            Assert.Contains(pane.DeletePhotoText, RecordingUserDialogs.Shown.OfType<ActionSheetConfig>().Last().Options.Select(o => o.Text));
            Assert.False(File.Exists(PhotoPath(id)));
        }

        [Fact]
        public void TheListLeavesOutDeletedPlayersAndSortsByNameIgnoringCase()
        {
            var list = StartTeamTab().TeamsMainViewModel;
            Insert(new Player { Name = "bob", Number = 1 }, new Player { Name = "Carl", Number = 2, IsDeleted = true },
                new Player { Name = "Anna", Number = 3 }, new Player { Name = "Dave", Number = 4 });

            list.LoadData();

            Assert.False(list.NoPlayers);
            Assert.Equal(new[] { "Anna", "bob", "Dave" }, list.Players.Select(p => p.Name));
        }

        [Fact]
        public void ANewPlayerTakesTheFirstNumberNoPlayerHoldsAndNumberZeroMeansTheSame()
        {
            var pane = StartTeamTab().PlayerViewModel;
            Insert(new Player { Name = "Anna", Number = 1, IsDeleted = true }, new Player { Name = "Bob", Number = 2 }, new Player { Name = "Carl", Number = 4 });

            OpenPlayer(pane, -1);
            Assert.Equal(3, pane.Player.Number);

            pane.Player.Name = "Dave";
            pane.Player.Number = 0;
            Assert.True(pane.Create());
            Assert.Equal(3, DatabaseHelper.Instance.Connection.Get<Player>(pane.Player.Id).Number);

            OpenPlayer(pane, pane.Player.Id);
            pane.Player.Number = 0;
            Assert.True(pane.Save());
            Assert.Equal(5, DatabaseHelper.Instance.Connection.Get<Player>(pane.Player.Id).Number);
        }

        [Fact]
        public void SavingWithoutANameOrDecliningTheDeleteChangesNothing()
        {
            var team = StartTeamTab();
            Insert(new Player { Name = "Anna", Number = 1 });
            var list = team.TeamsMainViewModel;
            list.LoadData();

            OpenPlayer(team.PlayerViewModel, list.Players[0].Id);
            team.PlayerViewModel.Player.Name = null;
            Assert.False(team.PlayerViewModel.Save());
            Assert.Single(RecordingUserDialogs.Shown.OfType<RecordingUserDialogs.AlertRecord>());

            RecordingUserDialogs.Answers.Enqueue(false);
            list.DeleteCommand.Execute(list.Players[0]);
            Assert.False(list.PlayerDeleted);
            list.LoadData();
            Assert.Equal("Anna", Assert.Single(list.Players).Name);
        }

        [Fact]
        public void ACancelledPictureWritesNothing()
        {
            var team = StartTeamTab();
            Insert(new Player { Name = "Anna", Number = 1 });
            var pane = team.PlayerViewModel;
            OpenPlayer(pane, DatabaseHelper.Instance.Connection.Table<Player>().Single().Id);
            var messages = 0;
            var token = Mvx.Resolve<IMvxMessenger>().Subscribe<PlayerUpdatedMessage>(m => messages++);

            RecordingUserDialogs.Answers.Enqueue(pane.SelectPhotoText);
            pane.PhotoCommand.Execute();
            RecordingUserDialogs.Answers.Enqueue(pane.TakePhotoText);
            pane.PhotoCommand.Execute();

            Assert.False(File.Exists(PhotoPath(pane.Player.Id)));
            Assert.Equal(0, messages);
            token.Dispose();
        }
    }
}

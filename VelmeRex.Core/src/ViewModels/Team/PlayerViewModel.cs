/*
 * Backs the screen that shows, adds and edits a single player, and manages that player's photo
 * file. Navigation passes an "id" that InitFromBundle parses and hands to LoadPlayer. An id of -1
 * builds an unsaved Player with the first free number; any other id loads the stored player.
 * Photos live in the file store at "players/{Id}.jpg", so a photo set before a new player is
 * created sits under players/-1.jpg until Create moves it to the assigned id. Save and Create trim
 * and check the name, fill a zero number and persist through the player service; every write
 * publishes a PlayerUpdatedMessage.
 */
using System;
using Cirrious.CrossCore;
using Cirrious.CrossCore.IoC;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.NativeResolver;
using System.Collections.Generic;
using System.IO;
using Acr.UserDialogs;
using Cirrious.MvvmCross.Plugins.File;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.Plugins.PictureChooser;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Services.PlayerService;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using Platform = VelmeRex.Core.Infrastructure.Platform;

namespace VelmeRex.Core.ViewModels.Team
{
    [RequestedPresentation(Section = Section.Main, PresentationType = PresentationType.Stack)]
    public class PlayerViewModel : BaseViewModel
    {
        readonly IMvxMessenger _mvxMessenger;
        readonly IPlayerService _playerService;
        readonly ITextService _textService;
        /// <summary>
        /// Not readonly because TakePicture and SelectPicture each resolve the chooser again and
        /// overwrite this field before every use.
        /// </summary>
        private IMvxPictureChooserTask _mvxPictureChooserTask;

        /// <summary>
        /// Services come from the Mvx IoC container, so they must be registered before this view
        /// model is constructed. LoadText runs here so the labels exist before any binding reads
        /// them, but Player stays null until LoadPlayer runs.
        /// </summary>
        public PlayerViewModel()
        {
            _textService = Mvx.Resolve<ITextService>();
            _playerService = Mvx.Resolve<IPlayerService>();
            _mvxMessenger = Mvx.Resolve<IMvxMessenger>();
            PhotoCommand = new MvxCommand(HandlePhotoCommand);
            LoadText();
        }

        private Player player;
        /// <summary>
        /// Save, Create, SaveStream, DeletePhoto, PlayerHasPhoto and ClearTempImage all read Player
        /// without a null check, so LoadPlayer must have run first.
        /// </summary>
        public Player Player
        {
            get { return player; }
            set
            {
                if (player == value) return;
                player = value;
                RaisePropertyChanged("Player");
            }
        }

        private bool hasPlayerPhoto;
        /// <summary>
        /// Set by LoadPlayer: false for a new player, otherwise whether the photo file exists. None
        /// of the photo methods in this class update it.
        /// </summary>
        public bool HasPlayerPhoto
        {
            get { return hasPlayerPhoto; }
            set
            {
                if (hasPlayerPhoto == value) return;
                hasPlayerPhoto = value;
                RaisePropertyChanged("HasPlayerPhoto");
            }
        }

        private bool isNewPlayer;
        /// <summary>
        /// True only when LoadPlayer was given the -1 sentinel, which marks a player that Create
        /// has not yet stored.
        /// </summary>
        public bool IsNewPlayer
        {
            get { return isNewPlayer; }
            set
            {
                if (isNewPlayer == value) return;
                isNewPlayer = value;
                RaisePropertyChanged("IsNewPlayer");
            }
        }

        private MvxCommand photoCommand;
        public MvxCommand PhotoCommand
        {
            get { return photoCommand; }
            set
            {
                if (photoCommand == value) return;
                photoCommand = value;
                RaisePropertyChanged("PhotoCommand");
            }
        }

        private string nameText;
        /// <summary>
        /// This and the following string properties hold localized labels filled by LoadText. The
        /// static string.Equals treats two nulls as equal, so reassigning the same text raises no
        /// notification.
        /// </summary>
        public string NameText
        {
            get { return nameText; }
            set
            {
                if (string.Equals(nameText, value)) return;
                nameText = value;
                RaisePropertyChanged("NameText");
            }
        }

        private string numberText;
        public string NumberText
        {
            get { return numberText; }
            set
            {
                if (string.Equals(numberText, value)) return;
                numberText = value;
                RaisePropertyChanged("NumberText");
            }
        }

        private string strikerText;
        public string StrikerText
        {
            get { return strikerText; }
            set
            {
                if (string.Equals(strikerText, value)) return;
                strikerText = value;
                RaisePropertyChanged("StrikerText");
            }
        }

        private string midfielderText;
        public string MidfielderText
        {
            get { return midfielderText; }
            set
            {
                if (string.Equals(midfielderText, value)) return;
                midfielderText = value;
                RaisePropertyChanged("MidfielderText");
            }
        }

        private string defenderText;
        public string DefenderText
        {
            get { return defenderText; }
            set
            {
                if (string.Equals(defenderText, value)) return;
                defenderText = value;
                RaisePropertyChanged("DefenderText");
            }
        }

        private string goalieText;
        public string GoalieText
        {
            get { return goalieText; }
            set
            {
                if (string.Equals(goalieText, value)) return;
                goalieText = value;
                RaisePropertyChanged("GoalieText");
            }
        }

        private string buttonText;
        /// <summary>
        /// LoadText does not fill this label. LoadPlayer sets it to the localized "Add" or "Save"
        /// text, so it is null until a player is loaded.
        /// </summary>
        public string ButtonText
        {
            get { return buttonText; }
            set
            {
                if (string.Equals(buttonText, value)) return;
                buttonText = value;
                RaisePropertyChanged("ButtonText");
            }
        }

        private string photoText;
        public string PhotoText
        {
            get { return photoText; }
            set
            {
                if (string.Equals(photoText, value)) return;
                photoText = value;
                RaisePropertyChanged("PhotoText");
            }
        }

        private string cancelText;
        /// <summary>
        /// Loaded with the other labels, but HandlePhotoCommand looks up the "Cancel" text from the
        /// service directly instead of reading this property.
        /// </summary>
        public string CancelText
        {
            get { return cancelText; }
            set
            {
                if (string.Equals(cancelText, value)) return;
                cancelText = value;
                RaisePropertyChanged("CancelText");
            }
        }

        private string takePhotoText;
        public string TakePhotoText
        {
            get { return takePhotoText; }
            set
            {
                if (string.Equals(takePhotoText, value)) return;
                takePhotoText = value;
                RaisePropertyChanged("TakePhotoText");
            }
        }

        private string selectPhotoText;
        public string SelectPhotoText
        {
            get { return selectPhotoText; }
            set
            {
                if (string.Equals(selectPhotoText, value)) return;
                selectPhotoText = value;
                RaisePropertyChanged("SelectPhotoText");
            }
        }

        private string deletePhotoText;
        public string DeletePhotoText
        {
            get { return deletePhotoText; }
            set
            {
                if (string.Equals(deletePhotoText, value)) return;
                deletePhotoText = value;
                RaisePropertyChanged("DeletePhotoText");
            }
        }

        private string playerAddedText;
        public string PlayerAddedText
        {
            get { return playerAddedText; }
            set
            {
                if (string.Equals(playerAddedText, value)) return;
                playerAddedText = value;
                RaisePropertyChanged("PlayerAddedText");
            }
        }

        private string playerSavedText;
        public string PlayerSavedText
        {
            get { return playerSavedText; }
            set
            {
                if (string.Equals(playerSavedText, value)) return;
                playerSavedText = value;
                RaisePropertyChanged("PlayerSavedText");
            }
        }

        private string enterPlayerNameText;
        public string EnterPlayerNameText
        {
            get { return enterPlayerNameText; }
            set
            {
                if (string.Equals(enterPlayerNameText, value)) return;
                enterPlayerNameText = value;
                RaisePropertyChanged("EnterPlayerNameText");
            }
        }

        private string playerPhotoText;
        public string PlayerPhotoText
        {
            get { return playerPhotoText; }
            set
            {
                if (string.Equals(playerPhotoText, value)) return;
                playerPhotoText = value;
                RaisePropertyChanged("PlayerPhotoText");
            }
        }

        private string playerPhotoDescription;
        public string PlayerPhotoDescription
        {
            get { return playerPhotoDescription; }
            set
            {
                if (string.Equals(playerPhotoDescription, value)) return;
                playerPhotoDescription = value;
                RaisePropertyChanged("PlayerPhotoDescription");
            }
        }

        private string editText;
        public string EditText
        {
            get { return editText; }
            set
            {
                if (string.Equals(editText, value)) return;
                editText = value;
                RaisePropertyChanged("EditText");
            }
        }

        /// <summary>
        /// Reports the "PlayerDetails" screen name through the native resolver, which is resolved
        /// from the container on each call.
        /// </summary>
        public void TrackView()
        {
            var nativeResolver = Mvx.Resolve<INativeResolverService>();
            nativeResolver.TrackView("PlayerDetails");
        }

        /// <summary>
        /// Loads a player only when the bundle carries an "id" key; without it Player stays null.
        /// int.Parse throws on a value that is not an integer. For example, "-1" opens an empty new
        /// player and "7" loads stored player 7.
        /// </summary>
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
            if (parameters.Data.ContainsKey("id"))
            {
                var id = parameters.Data["id"];
                LoadPlayer(int.Parse(id));
            }
        }

        public void LoadPlayer(int id)
        {
            // -1 is the sentinel for an unsaved player. The same value keys the temporary photo
            // path players/-1.jpg.
            if (id == -1)
            {
                HasPlayerPhoto = false;
                ButtonText = _textService.GetLocalizedText("Add");
                // The number is filled in now so the form shows a free shirt number. Save and
                // Create fill it again only if it was later set to 0.
                Player = new Player { Id = -1, Number = _playerService.GetFirstAvailablePlayerNumber() };
                IsNewPlayer = true;
            }
            else
            {
                ButtonText = _textService.GetLocalizedText("Save");
                // Player must be assigned before PlayerHasPhoto runs, because that method builds
                // the photo path from Player.Id.
                Player = _playerService.GetPlayer(id);
                HasPlayerPhoto = PlayerHasPhoto();
                IsNewPlayer = false;
            }
        }

        /// <summary>
        /// Fills every label from the text service by key. Title is a member of the base view
        /// model.
        /// </summary>
        void LoadText()
        {
            Title = _textService.GetLocalizedText("Player");
            PhotoText = _textService.GetLocalizedText("Photo");
            NameText = _textService.GetLocalizedText("Name");
            NumberText = _textService.GetLocalizedText("Number");
            StrikerText = _textService.GetLocalizedText("Striker");
            MidfielderText = _textService.GetLocalizedText("Midfielder");
            DefenderText = _textService.GetLocalizedText("Defender");
            GoalieText = _textService.GetLocalizedText("Goalie");
            PlayerAddedText = _textService.GetLocalizedText("PlayerAdded");
            PlayerSavedText = _textService.GetLocalizedText("PlayerSaved");
            EnterPlayerNameText = _textService.GetLocalizedText("PlayerAddName");
            TakePhotoText = _textService.GetLocalizedText("PlayerPhotoDialogTake");
            SelectPhotoText = _textService.GetLocalizedText("PlayerPhotoDialogChoose");
            DeletePhotoText = _textService.GetLocalizedText("PlayerDeletePhoto");
            CancelText = _textService.GetLocalizedText("Cancel");
            PlayerPhotoText = _textService.GetLocalizedText("PlayerPhoto");
            PlayerPhotoDescription = _textService.GetLocalizedText("SetPlayerPhoto");
            EditText = _textService.GetLocalizedText("Edit");
        }

        /// <summary>
        /// Builds an action sheet with take and choose entries, plus a delete entry when allowed.
        /// Each entry's callback is the matching method of this class.
        /// </summary>
        public void HandlePhotoCommand()
        {
            var actionSheetConfig = new ActionSheetConfig
            {
                Title = PhotoText
            };

            actionSheetConfig.Options.Add(new ActionSheetOption(TakePhotoText, TakePicture));
            actionSheetConfig.Options.Add(new ActionSheetOption(SelectPhotoText, SelectPicture));

            // Delete is offered only when the player has a photo file. The player screen refreshes
            // HasPlayerPhoto on the PlayerUpdatedMessage sent after a photo is taken, chosen or
            // deleted.
            if (HasPlayerPhoto)
            {
                actionSheetConfig.Options.Add(new ActionSheetOption(DeletePhotoText, DeletePhoto));
            }
            // The cancel entry is registered through SetDestructive with no action attached, so
            // picking it runs none of this class's methods.
            actionSheetConfig.SetDestructive(_textService.GetLocalizedText("Cancel"));
            UserDialogs.Instance.ActionSheet(actionSheetConfig);
        }

        /// <summary>
        /// Declared async void so the action sheet callback can start it without awaiting it. The
        /// arguments are the chooser's maximum pixel dimension (1000) and JPEG quality percentage
        /// (70).
        /// </summary>
        public async void TakePicture()
        {
            _mvxPictureChooserTask = Mvx.Resolve<IMvxPictureChooserTask>();
            using (var bitmapStream = await _mvxPictureChooserTask.TakePicture(1000, 70))
            {
                // A null stream, as when no picture comes back, is skipped, so no file is written
                // and no message is published. The using block disposes the stream after it is
                // saved.
                if (bitmapStream != null)
                {
                    SaveStream(bitmapStream);
                }
            }
        }

        /// <summary>
        /// Same flow as TakePicture, except the image comes from the device library.
        /// </summary>
        public async void SelectPicture()
        {
            _mvxPictureChooserTask = Mvx.Resolve<IMvxPictureChooserTask>();
            using (var bitmapStream = await _mvxPictureChooserTask.ChoosePictureFromLibrary(1000, 70))
            {
                if (bitmapStream != null)
                {
                    SaveStream(bitmapStream);
                }
            }
        }

        /// <summary>
        /// Overwrites players/{Id}.jpg with the picture bytes. For example, Id 12 gives
        /// "players/12.jpg", and a new player writes "players/-1.jpg" until Create moves it. The
        /// folder is ensured first so WriteFile has a directory to write into. The published
        /// message carries empty text, marking a photo change rather than a save.
        /// </summary>
        void SaveStream(Stream stream)
        {
            var fileStore = Mvx.Resolve<IMvxFileStore>();
            fileStore.EnsureFolderExists("players");
            // The whole picture is buffered in memory before the single WriteFile call.
            var bytes = GetBytes(stream);
            var path = string.Format("{0}/{1}.jpg", "players", Player.Id);
            fileStore.WriteFile(path, bytes);
            var nativeResolver = Mvx.Resolve<INativeResolverService>();
            nativeResolver.TrackEvent("SetPlayerPhoto", string.Empty);
            _mvxMessenger.Publish(new PlayerUpdatedMessage(string.Empty));
        }

        /// <summary>
        /// Saves an existing player and returns false only when the name is empty. Trimming happens
        /// before the check, so a name of "   " becomes "" and is rejected with an alert.
        /// </summary>
        public bool Save()
        {
            if (Player.Name != null) Player.Name = Player.Name.Trim();
            if (string.IsNullOrEmpty(Player.Name))
            {
                UserDialogs.Instance.Alert(EnterPlayerNameText, NameText);
                return false;
            }

            // 0 counts as "no number chosen", so the service supplies the first free one.
            if (Player.Number == 0)
            {
                Player.Number = _playerService.GetFirstAvailablePlayerNumber();
            }

            _playerService.Save(Player);
            // The toast is shown only on iOS.
            if (Session.Instance.Platform == Platform.iOS)
            {
                Session.Instance.ShowToast(_textService.GetLocalizedText("Saved"), PlayerSavedText);
            }
            var nativeResolver = Mvx.Resolve<INativeResolverService>();
            nativeResolver.TrackEvent("UpdatePlayer", string.Empty);
            // The message text is the localized "Saved" title and the saved-player text joined by
            // "|", the same pair passed to the iOS toast.
            _mvxMessenger.Publish(new PlayerUpdatedMessage(_textService.GetLocalizedText("Saved") + "|" + PlayerSavedText));
            return true;
        }

        /// <summary>
        /// Removes the temporary photo of a player that was never created. For a stored player (Id
        /// not -1) it does nothing, so a saved photo is never touched. The existence check keeps
        /// DeleteFile from running when no temporary photo was set.
        /// </summary>
        public void ClearTempImage()
        {
            if (Player.Id == -1)
            {
                var fileStore = Mvx.Resolve<IMvxFileStore>();
                string tempPath = string.Format("{0}/{1}.jpg", "players", Player.Id);

                if (fileStore.Exists(tempPath))
                {
                    fileStore.DeleteFile(tempPath);
                }    
            }
        }

        /// <summary>
        /// Deletes players/{Id}.jpg without checking that it exists. HandlePhotoCommand offers this
        /// only when HasPlayerPhoto is true.
        /// </summary>
        public void DeletePhoto()
        {
            var fileStore = Mvx.Resolve<IMvxFileStore>();
            var path = string.Format("{0}/{1}.jpg", "players", Player.Id);
            fileStore.DeleteFile(path);
            var nativeResolver = Mvx.Resolve<INativeResolverService>();
            nativeResolver.TrackEvent("DeletePlayerPhoto", string.Empty);
            _mvxMessenger.Publish(new PlayerUpdatedMessage(string.Empty));
        }

        /// <summary>
        /// A player has a photo exactly when players/{Id}.jpg exists in the file store; nothing
        /// about the photo is kept on the Player object.
        /// </summary>
        public bool PlayerHasPhoto()
        {
            var fileStore = Mvx.Resolve<IMvxFileStore>();
            var path = string.Format("{0}/{1}.jpg", "players", Player.Id);
            return fileStore.Exists(path);
        }

        /// <summary>
        /// Creates a new player, using the same name and number rules as Save, and returns false
        /// only when the name is empty.
        /// </summary>
        public bool Create()
        {
            if (Player.Name != null) Player.Name = Player.Name.Trim();
            if (string.IsNullOrEmpty(Player.Name))
            {
                UserDialogs.Instance.Alert(EnterPlayerNameText, NameText);
                return false;
            }

            if (Player.Number == 0)
            {
                Player.Number = _playerService.GetFirstAvailablePlayerNumber();
            }

            // The service's result replaces Player, so Player.Id now holds the assigned id instead
            // of -1.
            Player = _playerService.Create(Player);
            var fileStore = Mvx.Resolve<IMvxFileStore>();
            // The temporary path uses a literal -1 because Player.Id has already changed. newPath
            // must be built after Create so it uses the new id. For example, an assigned id of 15
            // moves players/-1.jpg to players/15.jpg, overwriting any file already there.
            string tempPath = string.Format("{0}/{1}.jpg", "players", -1);
            string newPath = string.Format("{0}/{1}.jpg", "players", Player.Id);

            if (fileStore.Exists(tempPath))
            {
                fileStore.TryMove(tempPath, newPath, true);
            }

            var nativeResolver = Mvx.Resolve<INativeResolverService>();
            nativeResolver.TrackEvent("AddPlayer", string.Empty);
            if (Session.Instance.Platform == Platform.iOS)
            {
                Session.Instance.ShowToast(_textService.GetLocalizedText("Added"), PlayerAddedText);
            }
            // Same "title|text" shape as in Save, using the "Added" strings.
            _mvxMessenger.Publish(new PlayerUpdatedMessage(_textService.GetLocalizedText("Added") + "|" + PlayerAddedText));
            return true;
        }

        /// <summary>
        /// Copies from the stream's current position to its end and returns the resulting byte
        /// array as an IEnumerable&lt;byte&gt; for WriteFile.
        /// </summary>
        private static IEnumerable<byte> GetBytes(Stream stream)
        {
            using (var memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }
    }
}

// Stand-ins for the MvvmCross 3 plugins the app loads (no registry serves them): Messenger, File,
// PictureChooser and Visibility, written from the project's calls. Main-thread delivery is
// synchronous here; the file store works on a real folder; the picture chooser hands out the
// streams a caller queued (none queued: the user cancelled).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.Plugins;

namespace Cirrious.MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender) { Sender = sender; }

        public object Sender { get; private set; }
    }

    public enum MvxReference { Weak, Strong }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action _dispose;
        // Keeps a weakly subscribed action alive for as long as the token lives.
        private readonly object _dependent;

        public MvxSubscriptionToken(Guid id, Action dispose, object dependent)
        {
            Id = id;
            _dispose = dispose;
            _dependent = dependent;
        }

        public Guid Id { get; private set; }

        public void Dispose() => _dispose();
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly Dictionary<Type, Dictionary<Guid, Func<Delegate>>> _subscriptions = new Dictionary<Type, Dictionary<Guid, Func<Delegate>>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage
        {
            var id = Guid.NewGuid();
            var weak = new WeakReference(deliveryAction);
            Func<Delegate> target = reference == MvxReference.Strong ? () => deliveryAction : (Func<Delegate>)(() => (Delegate)weak.Target);
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var list))
                    _subscriptions[typeof(TMessage)] = list = new Dictionary<Guid, Func<Delegate>>();
                list[id] = target;
            }
            return new MvxSubscriptionToken(id, () => Unsubscribe<TMessage>(id), deliveryAction);
        }

        /// <summary>
        /// This stub delivers synchronously on the publishing thread, the same as Subscribe,
        /// whereas MvvmCross posts each delivery of such a subscription to the main thread.
        /// </summary>
        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage
            => Subscribe(deliveryAction, reference);

        public void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage => Unsubscribe<TMessage>(token.Id);

        private void Unsubscribe<TMessage>(Guid id)
        {
            lock (_subscriptions)
                if (_subscriptions.TryGetValue(typeof(TMessage), out var list))
                    list.Remove(id);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            KeyValuePair<Guid, Func<Delegate>>[] targets;
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(message.GetType(), out var list))
                    return;
                targets = list.ToArray();
            }
            foreach (var target in targets)
            {
                var action = target.Value();
                if (action == null)
                    Unsubscribe<TMessage>(target.Key);
                else
                    action.DynamicInvoke(message);
            }
        }
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<IMvxMessenger>())
                Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
        }
    }
}

namespace Cirrious.MvvmCross.Plugins.File
{
    public interface IMvxFileStore
    {
        bool Exists(string path);
        void EnsureFolderExists(string folderPath);
        void WriteFile(string path, IEnumerable<byte> contents);
        bool TryMove(string from, string to, bool deleteExistingTo);
        void DeleteFile(string path);
        string NativePath(string path);
    }

    /// <summary>Paths are relative to the app's own files folder, the Personal folder ($HOME here).</summary>
    public class MvxFileStore : IMvxFileStore
    {
        public string NativePath(string path) => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), path);

        public bool Exists(string path) => System.IO.File.Exists(NativePath(path));

        public void EnsureFolderExists(string folderPath) => Directory.CreateDirectory(NativePath(folderPath));

        public void WriteFile(string path, IEnumerable<byte> contents) => System.IO.File.WriteAllBytes(NativePath(path), contents.ToArray());

        public bool TryMove(string from, string to, bool deleteExistingTo)
        {
            if (!Exists(from) || (Exists(to) && !deleteExistingTo))
                return false;
            if (Exists(to))
                DeleteFile(to);
            System.IO.File.Move(NativePath(from), NativePath(to));
            return true;
        }

        public void DeleteFile(string path) => System.IO.File.Delete(NativePath(path));
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<IMvxFileStore>())
                Mvx.RegisterSingleton<IMvxFileStore>(new MvxFileStore());
        }
    }
}

namespace Cirrious.MvvmCross.Plugins.PictureChooser
{
    public interface IMvxPictureChooserTask
    {
        Task<Stream> TakePicture(int maxPixelDimension, int percentQuality);
        Task<Stream> ChoosePictureFromLibrary(int maxPixelDimension, int percentQuality);
    }

    /// <summary>
    /// Plain stand-in: no camera or gallery here. Each call hands out the next stream a caller
    /// queued; with none queued the user has cancelled and the result is null.
    /// </summary>
    public class MvxPictureChooserTask : IMvxPictureChooserTask
    {
        public static readonly Queue<Stream> Queued = new Queue<Stream>();

        /// <summary>
        /// This stub ignores the size and quality arguments and returns the queued stream
        /// unchanged, whereas MvvmCross opens the camera or gallery and scales and compresses the
        /// picture to those limits.
        /// </summary>
        public Task<Stream> TakePicture(int maxPixelDimension, int percentQuality) => Task.FromResult(Next());

        public Task<Stream> ChoosePictureFromLibrary(int maxPixelDimension, int percentQuality) => Task.FromResult(Next());

        private static Stream Next()
        {
            lock (Queued) return Queued.Count > 0 ? Queued.Dequeue() : null;
        }
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<IMvxPictureChooserTask>())
                Mvx.RegisterSingleton<IMvxPictureChooserTask>(new MvxPictureChooserTask());
        }
    }
}

namespace Cirrious.CrossCore.UI
{
    public enum MvxVisibility { Visible, Collapsed, Hidden }
}

namespace Cirrious.MvvmCross.Plugins.Visibility
{
    using Cirrious.CrossCore.UI;

    public class MvxVisibilityValueConverter : MvxValueConverter<bool, MvxVisibility>
    {
        protected override MvxVisibility Convert(bool value, Type targetType, object parameter, CultureInfo culture)
            => value ? MvxVisibility.Visible : MvxVisibility.Collapsed;
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<MvxVisibilityValueConverter>())
                Mvx.RegisterSingleton(new MvxVisibilityValueConverter());
        }
    }
}

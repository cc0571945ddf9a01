// Stand-in for Android.Media of Mono.Android: the audio service (volumes and ringer mode kept in the
// device's configuration, StandIn.Device.Config.Audio), a media player that keeps Android's playback
// state machine and clock over the file's real duration (nothing is heard), and video thumbnails.
using System.Diagnostics;
using Android.Content;
using Android.Graphics;
using Android.OS;
using StandIn;

namespace Android.Media
{
    public enum Stream
    {
        VoiceCall = 0,
        System = 1,
        Ring = 2,
        Music = 3,
        Alarm = 4,
        Notification = 5,
    }

    public enum RingerMode
    {
        Silent = 0,
        Vibrate = 1,
        Normal = 2,
    }

    [Flags]
    public enum VolumeNotificationFlags
    {
        ShowUi = 1,
        AllowRingerModes = 2,
        PlaySound = 4,
        RemoveSoundAndVibrate = 8,
        Vibrate = 16,
    }

    public partial class AudioManager : Java.Lang.Object
    {
        public const string RingerModeChangedAction = "android.media.RINGER_MODE_CHANGED";

        private readonly Context context;

        internal AudioManager(Context context) => this.context = context;

        private static AudioConfig Audio => Device.Config.Audio;

        public RingerMode RingerMode
        {
            get => (RingerMode)Audio.RingerMode;
            set
            {
                if (Audio.RingerMode != (int)value)
                {
                    Audio.RingerMode = (int)value;
                    Device.SystemBroadcast(context, new Intent(RingerModeChangedAction).PutExtra("android.media.EXTRA_RINGER_MODE", (int)value));
                }
            }
        }

        public int GetStreamMaxVolume(Stream streamType) => Audio.MaxVolumes.TryGetValue(streamType.ToString(), out int max) ? max : 7;

        /// <summary>The streams a silent or vibrate ringer mode mutes (ring, notification, system) read 0, as on Android.</summary>
        public int GetStreamVolume(Stream streamType) => RingerMode != RingerMode.Normal && streamType is Stream.Ring or Stream.Notification or Stream.System ? 0
            : Audio.Volumes.TryGetValue(streamType.ToString(), out int volume) ? volume : 0;

        /// <summary>
        /// The flags are ignored in this stub, so no volume panel shows and no sound plays, unlike
        /// Android, which acts on ShowUi and PlaySound.
        /// </summary>
        public void SetStreamVolume(Stream streamType, int index, VolumeNotificationFlags flags) => Audio.Volumes[streamType.ToString()] = Math.Clamp(index, 0, GetStreamMaxVolume(streamType));
    }

    /// <summary>Android's MediaPlayer states; a call in the wrong state throws IllegalStateException, as on Android.</summary>
    public partial class MediaPlayer : Java.Lang.Object
    {
        private enum State { Idle, Initialized, Prepared, Started, Paused, Stopped, Completed, End }

        private readonly Stopwatch clock = new();
        private State state;
        private string path;
        private int duration;
        private int position;
        private int generation;
        private IOnCompletionListener completionListener;

        public MediaPlayer() { }

        public interface IOnCompletionListener : Android.Runtime.IJavaObject
        {
            void OnCompletion(MediaPlayer mp);
        }

        public void SetOnCompletionListener(IOnCompletionListener listener) => completionListener = listener;

        private void Require(params State[] allowed)
        {
            if (!allowed.Contains(state))
            {
                throw new Java.Lang.IllegalStateException($"MediaPlayer called in state {state}");
            }
        }

        public Task SetDataSourceAsync(Context context, Android.Net.Uri uri)
        {
            Require(State.Idle);
            string file = MediaFiles.PathOf(uri);
            if (file == null || !File.Exists(file))
            {
                throw new FileNotFoundException("No media at " + uri, file);
            }
            path = file;
            state = State.Initialized;
            return Task.CompletedTask;
        }

        public void Prepare()
        {
            Require(State.Initialized, State.Stopped);
            duration = MediaFiles.DurationOf(path);
            position = 0;
            state = State.Prepared;
        }

        public bool IsPlaying => state == State.Started;

        public int Duration => state is State.Idle or State.Initialized or State.End ? 0 : duration;

        /// <summary>Milliseconds played: the clock runs while started, up to the file's duration (it stays at 0 where the duration is unknown).</summary>
        public int CurrentPosition => duration == 0 ? 0 : (int)Math.Min(duration, position + (state == State.Started ? clock.ElapsedMilliseconds : 0));

        public void Start()
        {
            Require(State.Prepared, State.Started, State.Paused, State.Completed);
            if (state == State.Started)
            {
                return;
            }
            if (state == State.Completed)
            {
                position = 0;
            }
            state = State.Started;
            clock.Restart();
            int run = ++generation;
            // With a duration of 0 no completion is queued, so the player never completes in this
            // stub, unlike Android, where playback ends and the listener is called.
            if (duration > 0)
            {
                // Completion always comes through the main looper in this stub, unlike Android,
                // which delivers it on the looper of the thread that created the player where that
                // thread has one.
                Looper.MainLooper.Enqueue(null, () => Complete(run), duration - position);
            }
        }

        private void Complete(int run)
        {
            if (run != generation || state != State.Started)
            {
                return;
            }
            position = duration;
            state = State.Completed;
            completionListener?.OnCompletion(this);
        }

        private void Halt(State next)
        {
            position = CurrentPosition;
            generation++;
            state = next;
        }

        public void Pause()
        {
            // Pause after playback completed throws here, unlike Android, which accepts pause in
            // the PlaybackCompleted state.
            Require(State.Started, State.Paused);
            Halt(State.Paused);
        }

        public void Stop()
        {
            Require(State.Prepared, State.Started, State.Paused, State.Stopped, State.Completed);
            Halt(State.Stopped);
        }

        public void SeekTo(int msec)
        {
            Require(State.Prepared, State.Started, State.Paused, State.Completed);
            bool playing = state == State.Started;
            Halt(state == State.Completed ? State.Paused : state);
            position = Math.Clamp(msec, 0, duration);
            if (playing)
            {
                state = State.Paused;
                Start();
            }
        }

        public void Reset()
        {
            // Reset after Release returns the player to Idle here, unlike Android, which throws
            // IllegalStateException once the player is released.
            Halt(State.Idle);
            path = null;
            duration = position = 0;
        }

        public void Release()
        {
            Reset();
            state = State.End;
            completionListener = null;
        }
    }

    /// <summary>The media store reads the external storage as it is, so a scan only tells where the file is in it: its content URI, null for a file that is not media or is gone.</summary>
    public partial class MediaScannerConnection : Java.Lang.Object
    {
        private MediaScannerConnection() { }

        public interface IOnScanCompletedListener : Android.Runtime.IJavaObject
        {
            void OnScanCompleted(string path, Android.Net.Uri uri);
        }

        public static void ScanFile(Context context, string[] paths, string[] mimeTypes, IOnScanCompletedListener callback) => Looper.MainLooper.Enqueue(null, () =>
        {
            foreach (string path in paths)
            {
                string kind = MediaFiles.KindOf(path);
                callback?.OnScanCompleted(path, kind == null ? null : Android.Net.Uri.Parse($"content://media/external/{kind}/media/{MediaFiles.IdOf(path)}"));
            }
        }, 0);
    }

    public static partial class ThumbnailUtils
    {
        /// <summary>The stand-in device decodes no video, so it has no frame to give: null, as Android answers for a format it cannot read.</summary>
        public static Task<Bitmap> CreateVideoThumbnailAsync(string filePath, Android.Provider.ThumbnailKind kind) => Task.FromResult<Bitmap>(null);
    }
}

namespace Android.Media.Session
{
    public sealed partial class MediaSession : Java.Lang.Object
    {
        private MediaSession() { }

        public sealed partial class Token : Java.Lang.Object, Android.OS.IParcelable
        {
            private Token() { }
        }
    }
}

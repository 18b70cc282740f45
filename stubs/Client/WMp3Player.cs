// Stand-in for the native MP3 player library the original client wraps. It produces no sound:
// it reads the MP3's length (with NLayer) and keeps a playback clock that Play, Pause, Seek and
// Stop move the way the player panel expects. Position is where playback is, or where the next
// Play starts; only at the end of the file does the next Play start over from 0.
using System;
using System.Diagnostics;

namespace Prilevo.Media
{
    public enum WMp3PlayerStatus
    {
        Closed,
        Play,
        Pause
    }

    public class WMp3Player : IDisposable
    {
        private readonly object sync = new object();
        private readonly Stopwatch clock = new Stopwatch();
        private bool opened;
        private uint length;
        private uint volume = 100;
        private WMp3PlayerStatus status = WMp3PlayerStatus.Closed;
        // Position when the clock was last started or frozen.
        private uint startPosition;

        /// <summary>
        /// Opens the file and reads its length. Throws when the file is not a readable MP3.
        /// </summary>
        public void OpenFile(string path)
        {
            uint ms;
            using (NLayer.MpegFile file = new NLayer.MpegFile(path))
            {
                double total = file.Duration.TotalMilliseconds;
                if (file.SampleRate <= 0 || total <= 0)
                {
                    throw new InvalidOperationException("Not a readable MP3 file: " + path);
                }
                ms = (uint)Math.Min(total, uint.MaxValue);
            }
            lock (this.sync)
            {
                Reset();
                this.opened = true;
                this.length = ms;
            }
        }

        public void CloseFile()
        {
            lock (this.sync)
            {
                Reset();
            }
        }

        /// <summary>
        /// Starts from the current position; while playing it just continues. At the end of the
        /// file it starts over from 0.
        /// </summary>
        public void Play()
        {
            lock (this.sync)
            {
                if (!this.opened || this.status == WMp3PlayerStatus.Play)
                {
                    return;
                }
                if (this.startPosition >= this.length)
                {
                    this.startPosition = 0;
                }
                this.status = WMp3PlayerStatus.Play;
                this.clock.Restart();
            }
        }

        public void Pause()
        {
            lock (this.sync)
            {
                if (Update() == WMp3PlayerStatus.Play)
                {
                    Freeze();
                    this.status = WMp3PlayerStatus.Pause;
                }
            }
        }

        public void Resume()
        {
            lock (this.sync)
            {
                if (this.status == WMp3PlayerStatus.Pause)
                {
                    Play();
                }
            }
        }

        /// <summary>
        /// Leaves the player Closed at position 0. A Seek after Stop sets where the next Play
        /// starts; the panel's repeat loop relies on this.
        /// </summary>
        public void Stop()
        {
            lock (this.sync)
            {
                this.clock.Reset();
                this.status = WMp3PlayerStatus.Closed;
                this.startPosition = 0;
            }
        }

        /// <summary>
        /// Moves the position (clamped to the length) in any state without changing the state.
        /// </summary>
        public void Seek(uint ms)
        {
            lock (this.sync)
            {
                if (!this.opened)
                {
                    return;
                }
                Update();
                this.startPosition = Math.Min(ms, this.length);
                if (this.status == WMp3PlayerStatus.Play)
                {
                    this.clock.Restart();
                }
            }
        }

        public uint Position
        {
            get
            {
                lock (this.sync)
                {
                    Update();
                    return Current();
                }
            }
        }

        public uint Length
        {
            get
            {
                lock (this.sync)
                {
                    return this.length;
                }
            }
        }

        /// <summary>
        /// Volume 0..100; larger values are clamped to 100. Kept only for reading back.
        /// </summary>
        public uint Volume
        {
            get
            {
                lock (this.sync)
                {
                    return this.volume;
                }
            }
            set
            {
                lock (this.sync)
                {
                    this.volume = Math.Min(value, 100u);
                }
            }
        }

        public WMp3PlayerStatus Status
        {
            get
            {
                lock (this.sync)
                {
                    return Update();
                }
            }
        }

        public void Dispose()
        {
            CloseFile();
        }

        // Position from the clock, never past the end.
        private uint Current()
        {
            if (this.status != WMp3PlayerStatus.Play)
            {
                return this.startPosition;
            }
            long ms = this.startPosition + this.clock.ElapsedMilliseconds;
            return (uint)Math.Min(ms, this.length);
        }

        // Stops the clock and keeps the position it reached.
        private void Freeze()
        {
            this.startPosition = Current();
            this.clock.Reset();
        }

        // Reaching the end while playing ends playback: Closed, with the position at the end.
        private WMp3PlayerStatus Update()
        {
            if (this.status == WMp3PlayerStatus.Play && Current() >= this.length)
            {
                Freeze();
                this.status = WMp3PlayerStatus.Closed;
            }
            return this.status;
        }

        private void Reset()
        {
            this.clock.Reset();
            this.status = WMp3PlayerStatus.Closed;
            this.opened = false;
            this.length = 0;
            this.startPosition = 0;
        }
    }
}

// Stand-in for the Xbox 360 music library (XNA 4.0 MediaLibrary and SongCollection). MonoGame's
// desktop MediaLibrary has no songs, so these types, defined under the same names, take its
// place: the library is every Ogg Vorbis file in the user's music folder, in file-name order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Xna.Framework.Media
{
    public class MediaLibrary : IDisposable
    {
        public MediaSource MediaSource { get; }

        public MediaLibrary() : this(MediaSource.GetAvailableMediaSources().First()) { }

        public MediaLibrary(MediaSource mediaSource) { MediaSource = mediaSource; }

        public SongCollection Songs
        {
            get
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic, Environment.SpecialFolderOption.DoNotVerify);
                if (!Directory.Exists(folder)) return new SongCollection(new List<Song>());
                var files = Directory.GetFiles(folder, "*.ogg").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal);
                return new SongCollection(files.Select(f => Song.FromUri(Path.GetFileNameWithoutExtension(f), new Uri(f, UriKind.Relative))).ToList());
            }
        }

        public void Dispose() { }
    }

    public sealed class SongCollection : IEnumerable<Song>
    {
        readonly List<Song> songs;

        internal SongCollection(List<Song> songs) { this.songs = songs; }

        public int Count => songs.Count;

        public Song this[int index] => songs[index];

        public IEnumerator<Song> GetEnumerator() => songs.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

// Stand-in for XNA 4.0's music visualisation (VisualizationData and
// MediaPlayer.GetVisualizationData), which MonoGame lacks. It does the real work: the song
// MediaPlayer plays is decoded with NVorbis, and at MediaPlayer.PlayPosition the samples are read
// and their spectrum taken with FftSharp.
using System;
using System.Collections.ObjectModel;
using System.Numerics;
using System.Reflection;
using NVorbis;

namespace Microsoft.Xna.Framework.Media
{
    public class VisualizationData
    {
        public const int Size = 256;
        internal readonly float[] frequencies = new float[Size];
        internal readonly float[] samples = new float[Size];

        public ReadOnlyCollection<float> Frequencies { get; }
        public ReadOnlyCollection<float> Samples { get; }

        public VisualizationData()
        {
            Frequencies = new ReadOnlyCollection<float>(frequencies);
            Samples = new ReadOnlyCollection<float>(samples);
        }
    }

    public static class MediaPlayerVisualization
    {
        static readonly PropertyInfo FilePathProperty = typeof(Song).GetProperty("FilePath", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        static readonly object DecodeLock = new object();
        static string decodedPath;
        static float[] decodedMono;
        static int decodedRate;

        extension(MediaPlayer)
        {
            /// <summary>
            /// Samples: the playing song's mono PCM (-1 to 1) at the play position. Frequencies: the
            /// magnitudes of those samples' spectrum on a decibel scale, -60 dB to 0 dB as 0 to 1.
            /// Silence, or no song playing, gives zeros.
            /// </summary>
            public static void GetVisualizationData(VisualizationData data)
            {
                Array.Clear(data.samples);
                Array.Clear(data.frequencies);
                Song song = MediaPlayer.Queue.ActiveSong;
                if (song == null || MediaPlayer.State != MediaState.Playing) return;

                float[] pcm;
                int rate;
                lock (DecodeLock)
                {
                    string path = FilePathProperty?.GetValue(song) as string;
                    if (path == null) return;
                    if (path != decodedPath) Decode(path);
                    pcm = decodedMono;
                    rate = decodedRate;
                }
                if (pcm == null) return;

                const int window = VisualizationData.Size * 2;
                int start = (int)(MediaPlayer.PlayPosition.TotalSeconds * rate);
                double[] block = new double[window];
                for (int i = 0; i < window; i++)
                {
                    int index = start + i;
                    block[i] = index >= 0 && index < pcm.Length ? pcm[index] : 0;
                }
                for (int i = 0; i < VisualizationData.Size; i++)
                    data.samples[i] = (float)block[i];

                Complex[] spectrum = FftSharp.FFT.Forward(block);
                for (int i = 0; i < VisualizationData.Size; i++)
                {
                    double amplitude = 2 * spectrum[i].Magnitude / window;
                    double level = amplitude > 0 ? (20 * Math.Log10(amplitude) + 60) / 60 : 0;
                    data.frequencies[i] = (float)Math.Clamp(level, 0, 1);
                }
            }
        }

        static void Decode(string path)
        {
            decodedPath = path;
            decodedMono = null;
            try
            {
                using (var reader = new VorbisReader(path))
                {
                    int channels = reader.Channels;
                    decodedRate = reader.SampleRate;
                    var mono = new System.Collections.Generic.List<float>((int)Math.Max(0, reader.TotalSamples));
                    float[] buffer = new float[4096 * channels];
                    int read;
                    while ((read = reader.ReadSamples(buffer, 0, buffer.Length)) > 0)
                    {
                        for (int i = 0; i + channels <= read; i += channels)
                        {
                            float sum = 0;
                            for (int c = 0; c < channels; c++) sum += buffer[i + c];
                            mono.Add(sum / channels);
                        }
                    }
                    decodedMono = mono.ToArray();
                }
            }
            catch (Exception)
            {
                decodedMono = null;
            }
        }
    }
}

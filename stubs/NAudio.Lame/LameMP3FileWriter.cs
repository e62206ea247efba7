// Stand-in for NAudio.Lame.LameMP3FileWriter (NAudio.Lame is not served): a stream that takes PCM
// (16-bit integer or 32-bit float) in the given wave format and writes it to a file as MP3,
// encoded by the system's LAME library (libmp3lame.so.0, Debian package libmp3lame0). Written
// from its callers (015's ReportCreator).
using System;
using System.IO;
using System.Runtime.InteropServices;
using NAudio.Wave;

namespace NAudio.Lame
{
    public class LameMP3FileWriter : Stream
    {
        private const string Lib = "libmp3lame.so.0";

        [DllImport(Lib)] private static extern IntPtr lame_init();
        [DllImport(Lib)] private static extern int lame_set_num_channels(IntPtr gfp, int channels);
        [DllImport(Lib)] private static extern int lame_set_in_samplerate(IntPtr gfp, int rate);
        [DllImport(Lib)] private static extern int lame_set_brate(IntPtr gfp, int kbps);
        [DllImport(Lib)] private static extern int lame_init_params(IntPtr gfp);
        [DllImport(Lib)] private static extern int lame_encode_buffer(IntPtr gfp, short[] left, short[] right, int samples, byte[] mp3, int mp3_size);
        [DllImport(Lib)] private static extern int lame_encode_buffer_interleaved(IntPtr gfp, short[] pcm, int samples, byte[] mp3, int mp3_size);
        [DllImport(Lib)] private static extern int lame_encode_buffer_ieee_float(IntPtr gfp, float[] left, float[] right, int samples, byte[] mp3, int mp3_size);
        [DllImport(Lib)] private static extern int lame_encode_buffer_interleaved_ieee_float(IntPtr gfp, float[] pcm, int samples, byte[] mp3, int mp3_size);
        [DllImport(Lib)] private static extern int lame_encode_flush(IntPtr gfp, byte[] mp3, int mp3_size);
        [DllImport(Lib)] private static extern int lame_close(IntPtr gfp);

        private readonly FileStream _file;
        private readonly WaveFormat _format;
        private readonly bool _float;
        private IntPtr _lame;
        // Bytes of an incomplete sample frame, kept for the next Write.
        private readonly byte[] _rest;
        private int _restCount;
        private byte[] _mp3 = new byte[0];

        /// <summary>
        /// bitrate is in kbit/s (64..320); the ID3 tag is not written.
        /// </summary>
        public LameMP3FileWriter(string outFileName, WaveFormat format, int bitRate, object id3)
        {
            _float = format.Encoding == WaveFormatEncoding.IeeeFloat && format.BitsPerSample == 32;
            if (!_float && !(format.Encoding == WaveFormatEncoding.Pcm && format.BitsPerSample == 16) || format.Channels < 1 || format.Channels > 2)
                throw new ArgumentException("Only 16-bit PCM or 32-bit float, mono or stereo, is encoded", "format");
            _format = format;
            _rest = new byte[format.BlockAlign];
            _lame = lame_init();
            if (_lame == IntPtr.Zero)
                throw new InvalidOperationException("LAME encoder can't be initialized");
            lame_set_num_channels(_lame, format.Channels);
            lame_set_in_samplerate(_lame, format.SampleRate);
            lame_set_brate(_lame, bitRate);
            if (lame_init_params(_lame) < 0)
            {
                lame_close(_lame);
                throw new ArgumentException("LAME refuses the format or bitrate");
            }
            _file = new FileStream(outFileName, FileMode.Create, FileAccess.Write);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            int align = _format.BlockAlign;
            var data = new byte[_restCount + count];
            Buffer.BlockCopy(_rest, 0, data, 0, _restCount);
            Buffer.BlockCopy(buffer, offset, data, _restCount, count);
            int frames = data.Length / align;
            _restCount = data.Length - frames * align;
            Buffer.BlockCopy(data, frames * align, _rest, 0, _restCount);
            if (frames == 0)
                return;

            int size = frames * 5 / 4 + 7200;
            if (_mp3.Length < size)
                _mp3 = new byte[size];
            int written;
            bool stereo = _format.Channels == 2;
            if (_float)
            {
                var pcm = new float[frames * _format.Channels];
                Buffer.BlockCopy(data, 0, pcm, 0, pcm.Length * 4);
                written = stereo ? lame_encode_buffer_interleaved_ieee_float(_lame, pcm, frames, _mp3, _mp3.Length)
                                 : lame_encode_buffer_ieee_float(_lame, pcm, pcm, frames, _mp3, _mp3.Length);
            }
            else
            {
                var pcm = new short[frames * _format.Channels];
                Buffer.BlockCopy(data, 0, pcm, 0, pcm.Length * 2);
                written = stereo ? lame_encode_buffer_interleaved(_lame, pcm, frames, _mp3, _mp3.Length)
                                 : lame_encode_buffer(_lame, pcm, pcm, frames, _mp3, _mp3.Length);
            }
            if (written < 0)
                throw new IOException("LAME encoding failed: " + written);
            _file.Write(_mp3, 0, written);
        }

        protected override void Dispose(bool disposing)
        {
            if (_lame != IntPtr.Zero)
            {
                if (_mp3.Length < 7200)
                    _mp3 = new byte[7200];
                int written = lame_encode_flush(_lame, _mp3, _mp3.Length);
                if (written > 0)
                    _file.Write(_mp3, 0, written);
                lame_close(_lame);
                _lame = IntPtr.Zero;
                _file.Dispose();
            }
            base.Dispose(disposing);
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => _file.Length;
        public override long Position { get { return _file.Position; } set { throw new NotSupportedException(); } }
        public override void Flush() { _file.Flush(); }
        public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}

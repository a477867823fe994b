using System;
using System.Collections.Generic;
using System.IO;
using Sdcb.SimdCodecs.Gif;

namespace BelteDex.Imaging
{
    /// <summary>
    /// Collects frames (blue, green, red bytes) with their delays and writes them as one GIF89a
    /// when finished; the GIF encoding itself (palette, LZW) is done by Sdcb.SimdCodecs.Gif. Call
    /// Start or Output first, then the setters, AddFrame for each frame, and Finish.
    /// </summary>
    public class AnimatedGifEncoder
    {
        private readonly List<GifAnimationFrame> _frames = new List<GifAnimationFrame>();
        private Stream _stream;
        private bool _closeStream;
        private int _width;
        private int _height;
        private int _delay;
        private int _repeat = -1;
        private int? _transparent;

        /// <summary>
        /// Writes the GIF to a stream the caller owns; it is left open.
        /// </summary>
        public void Start(Stream stream)
        {
            _stream = stream;
            _closeStream = false;
        }

        /// <summary>
        /// Writes the GIF to a new file, closed by Finish.
        /// </summary>
        public void Output(string fileName)
        {
            _stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            _closeStream = true;
        }

        /// <summary>
        /// Pixels of exactly this colour are written transparent.
        /// </summary>
        public void SetTransparent(int r, int g, int b)
        {
            _transparent = (r << 16) | (g << 8) | b;
        }

        /// <summary>
        /// Colour sampling quality, 1 (best) and up. The encoder always keeps the exact colours
        /// when a frame set has at most 256 of them, which sign frames do, so there is nothing
        /// to tune and the value is not used.
        /// </summary>
        public void SetQuality(int quality)
        {
        }

        /// <summary>
        /// Number of repeats after the first play: 0 loops forever, -1 (the default) plays once.
        /// </summary>
        public void SetRepeat(int repeat)
        {
            _repeat = repeat;
        }

        /// <summary>
        /// Delay in milliseconds of the frames added after this call (stored in centiseconds).
        /// </summary>
        public void SetDelay(int milliseconds)
        {
            _delay = milliseconds;
        }

        /// <summary>
        /// Adds one frame; the first frame sets the image size.
        /// </summary>
        public void AddFrame(int width, int height, byte[] bgr)
        {
            if (_frames.Count == 0)
            {
                _width = width;
                _height = height;
            }

            var rgba = new byte[width * height * 4];
            for (int i = 0, j = 0; i < width * height; i++, j += 3)
            {
                rgba[i * 4] = bgr[j + 2];
                rgba[i * 4 + 1] = bgr[j + 1];
                rgba[i * 4 + 2] = bgr[j];
                bool transparent = _transparent == ((bgr[j + 2] << 16) | (bgr[j + 1] << 8) | bgr[j]);
                rgba[i * 4 + 3] = transparent ? (byte)0 : (byte)255;
            }
            _frames.Add(new GifAnimationFrame(rgba, TimeSpan.FromMilliseconds(_delay)));
        }

        /// <summary>
        /// Encodes the frames, writes them and closes a file opened by Output.
        /// </summary>
        public void Finish()
        {
            if (_frames.Count > 0)
            {
                // The package counts plays (0 forever, 1 once), one more than the repeats.
                var options = new GifEncodeOptions { LoopCount = _repeat < 0 ? 1 : _repeat == 0 ? 0 : _repeat + 1, Dither = false };
                byte[] gif = GifEncoder.EncodeAnimation(_frames, _width, _height, 4, options);
                _stream.Write(gif, 0, gif.Length);
                _stream.Flush();
            }

            if (_closeStream)
            {
                _stream.Dispose();
            }
            _frames.Clear();
        }
    }
}

// Stand-in for Splat's BitmapLoader (the served Splat no longer has it). Plain: there are no
// drawables to decode here, so a resource loads as a blank bitmap.
using System.Threading.Tasks;

namespace Splat
{
    public interface IBitmap
    {
        float Width { get; }
        float Height { get; }
    }

    public class BitmapLoader
    {
        private class BlankBitmap : IBitmap
        {
            public float Width { get; set; }
            public float Height { get; set; }
        }

        public static BitmapLoader Current { get; set; } = new BitmapLoader();

        public Task<IBitmap> LoadFromResource(string source, float? desiredWidth, float? desiredHeight)
            => Task.FromResult<IBitmap>(new BlankBitmap { Width = desiredWidth ?? 0, Height = desiredHeight ?? 0 });
    }
}

/*
 * Holds four integer edges (top, bottom, left and right) as plain settable properties with no
 * logic of their own.
 */
namespace VelmeRex.Android.Views.Fragments.Widgets
{
    public class PlayerIconPosition
    {
        public PlayerIconPosition()
        {
        }

        public int Top { get; set; }
        public int Bottom { get; set; }
        public int Left { get; set; }
        public int Right { get; set; }
    }
}

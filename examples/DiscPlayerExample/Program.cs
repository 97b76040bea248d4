using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using PlaybackLibrary;

namespace DiscPlayerExample
{
    /// <summary>
    /// A WPF host of the DiscPlayer: plays the disc folder given on the command line
    /// (DiscPlayerExample DISC_FOLDER [--vcd]) and shows the current title and chapter in the window's title.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: DiscPlayerExample DISC_FOLDER [--vcd]");
                return 2;
            }

            var application = new Application();
            var panel = new Grid();
            var window = new Window { Title = "DiscPlayerExample", Width = 800, Height = 600, Content = panel };

            var player = new DiscPlayer(RenderingTargetType.WinHandle);
            player.MoveRenderingSurfaceTo(panel);
            player.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "CurrentTitleNumber" || e.PropertyName == "CurrentChapterNumber")
                {
                    window.Title = player.CurrentTitleName + " - " + player.CurrentChapterName;
                }
            };
            window.Closed += (sender, e) => player.Dispose();

            MediaDiscType discType = (args.Length > 1 && args[1] == "--vcd") ? MediaDiscType.VCD : MediaDiscType.DVDVideo;
            player.StartPlayback(new Uri(Path.GetFullPath(args[0])), discType, 0, false);
            return application.Run(window);
        }
    }
}

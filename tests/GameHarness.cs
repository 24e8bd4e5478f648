using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Cubism;
using Cubism.DataClasses;
using Cubism.Screens;
using Screen = Cubism.Screens.Screen;
using FlatRedBall.Instructions;
using FlatRedBall.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cubism.Tests
{
    /// <summary>
    /// A real GameWindow and MainCoordinator, run a frame at a time as GameWindow.Run does, with
    /// Data\ files in a folder of the test's own.
    /// </summary>
    sealed class GameHarness : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "cubism-" + Guid.NewGuid().ToString("N"));
        public readonly GameWindow Window;
        public readonly MainCoordinator Coordinator = new MainCoordinator();

        /// <param name="prepareData">Writes saved files before the game reads them.</param>
        public GameHarness(Action prepareData = null)
        {
            Directory.CreateDirectory(Path.Combine(Folder, "Data"));
            string backgrounds = Path.Combine(Folder, "Graphics", "Backgrounds");
            Directory.CreateDirectory(backgrounds);
            File.Copy(Path.Combine(FileManager.StartupPath, "Graphics", "Backgrounds", "Background.jpg"),
                Path.Combine(backgrounds, "Background.jpg"));

            Window = new GameWindow();
            // The window looks for pictures beside the program that runs, here the test host.
            FileManager.RelativeDirectory = FileManager.StartupPath;
            FileManager.CurrentDirectory = Folder + "/";
            // Back to the defaults a new start has.
            typeof(GameSettings).TypeInitializer.Invoke(null, null);
            if (prepareData != null)
            {
                prepareData();
                typeof(GameSettings).TypeInitializer.Invoke(null, null);
            }
            Coordinator.Initialize(Window);
        }

        public Screen Screen
        {
            get { return ScreenManager.CurrentScreen; }
        }

        public void Frame()
        {
            Window.FrameUpdate();
            Coordinator.Update();
        }

        /// <summary>
        /// Presses and lets go of each key through the form's key events, a frame for each.
        /// </summary>
        public void Press(params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                Raise("OnKeyDown", new KeyEventArgs(key));
                Raise("OnKeyUp", new KeyEventArgs(key));
                Frame();
            }
        }

        public void Type(string text)
        {
            foreach (char letter in text)
            {
                Raise("OnKeyPress", new KeyPressEventArgs(letter));
            }
            Frame();
        }

        /// <summary>
        /// Runs frames for the given seconds of real time.
        /// </summary>
        public void Wait(double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                Thread.Sleep(20);
                Frame();
            }
        }

        private void Raise(string method, EventArgs args)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Window, new object[] { args });
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public void Dispose()
        {
            InstructionManager.UnpauseEngine();
            InstructionManager.Instructions.Clear();
            Window.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}

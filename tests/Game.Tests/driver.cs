using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace blocky.tests
{
    // Runs the real Game1 in its window, one frame per RunOneFrame, with keys put into the list
    // that MonoGame's Keyboard reads, and its private state read by reflection.
    sealed class driver : IDisposable
    {
        public readonly Game1 game;
        public readonly string saveroot;
        readonly List<Keys> keys;

        public driver()
        {
            saveroot = Path.Combine(Path.GetTempPath(), "blocky-tests-" + Guid.NewGuid().ToString("N"));
            EasyStorage.SharedSaveDevice.RootDirectory = saveroot;
            startaudio();
            game = new Game1();
            keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            keys.Clear();
            game.RunOneFrame();
        }

        public static T get<T>(object owner, string name)
        {
            return (T)field(owner.GetType(), name).GetValue(owner);
        }

        public static void set(object owner, string name, object value)
        {
            field(owner.GetType(), name).SetValue(owner, value);
        }

        static FieldInfo field(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (info != null)
                {
                    return info;
                }
            }
            throw new MissingFieldException(name);
        }

        public T get<T>(string name)
        {
            return get<T>(game, name);
        }

        public void set(string name, object value)
        {
            set(game, name, value);
        }

        public gamemode.GameMode place
        {
            get { return get<gamemode>("place").what(); }
        }

        public menu menu
        {
            get { return get<menu>("mainmenu"); }
        }

        public void frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                step();
            }
        }

        // Steps frames until the condition holds; fails after max frames.
        public void until(Func<bool> condition, int max, string what)
        {
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < max, "not reached: " + what);
                step();
            }
        }

        // Holds the keys down for the given number of frames, then lets them go for one frame.
        public void press(int hold, params Keys[] pressed)
        {
            keys.AddRange(pressed);
            frames(hold);
            foreach (Keys key in pressed)
            {
                keys.Remove(key);
            }
            frames(1);
        }

        public void press(params Keys[] pressed)
        {
            press(1, pressed);
        }

        // Line numbers in the progress file, in Game1.DoSaveGame's order: name, wave, wavecount,
        // exp, exptotal, expnext, expup, Level, moneky, blocks, currenthat, teleportitem,
        // speedred, sheilditem, hammeritem, teleportcost, speedredcost, hatcost, hammercost,
        // speedlev, hamlev, pmaglev, lucklev, Score, maxworld, world, lives.
        public const int wave = 1, wavecount = 2, level = 7, moneky = 8, blocks = 9, hat = 10, teleport = 11, speedred = 12, sheild = 13, speedlev = 19, maxworld = 24, world = 25;

        public string progress
        {
            get { return Path.Combine(saveroot, "blocky", "Anonymous Blocker"); }
        }

        public string shared
        {
            get { return Path.Combine(saveroot, "blocky", "shareddata.sav"); }
        }

        // Writes the progress file of a player at world 1 wave 1 with nothing earned, changed at
        // the given (line, value) pairs; the game reads it after PRESS START.
        public void writesave(params int[] changes)
        {
            string[] lines = { "Anonymous Blocker", "1", "1", "0", "0", "50", "12", "0", "0", "0", "0", "0", "0", "0", "0", "5", "10", "3", "25", "0", "0", "0", "0", "0", "1", "1", "3" };
            for (int i = 0; i < changes.Length; i += 2)
            {
                lines[changes[i]] = changes[i + 1].ToString();
            }
            Directory.CreateDirectory(Path.GetDirectoryName(progress));
            File.WriteAllLines(progress, lines);
        }

        public levelcontroller levels
        {
            get { return get<levelcontroller>("levelcontrol"); }
        }

        // Main menu: Play, New Game, world select (the keys pick the world), Enter: the level
        // screen.
        public void newgame(params Keys[] worldkeys)
        {
            press(Keys.Enter);
            press(Keys.Down);
            press(Keys.Enter);
            Assert.Equal(menu.submenu.worldselect, menu.substate);
            foreach (Keys key in worldkeys)
            {
                press(key);
            }
            press(Keys.Enter);
            until(() => place == gamemode.GameMode.levelscreen, 60, "level screen");
            frames(1);
        }

        // Main menu: Play, then Enter on the first row, Continue.
        public void playcontinue()
        {
            press(Keys.Enter);
            Assert.Equal(menu.submenu.gameselect, menu.substate);
            press(Keys.Enter);
        }

        // From the logo through PRESS START, the save device and the load, to the main menu.
        public void tomainmenu()
        {
            until(() => place == gamemode.GameMode.menu, 400, "PRESS START");
            press(2, Keys.Enter);
            until(() => place == gamemode.GameMode.menu && menu.substate == menu.submenu.main, 10, "main menu");
        }

        public void Dispose()
        {
            keys.Clear();
            game.Dispose();
            if (Directory.Exists(saveroot))
            {
                Directory.Delete(saveroot, true);
            }
        }

        // Runs exactly one Update of one time step: the game's clock is stopped and the step is
        // filled just before the frame, so a slow machine never runs two Updates in one frame
        // (which would see a held key twice) and no frame waits.
        void step()
        {
            System.Diagnostics.Stopwatch clock = get<System.Diagnostics.Stopwatch>(game, "_gameTimer");
            clock.Stop();
            set(game, "_previousTicks", clock.Elapsed.Ticks);
            set(game, "_accumulatedElapsedTime", game.TargetElapsedTime);
            game.RunOneFrame();
        }

        // MonoGame closes OpenAL when a game is disposed but opens it only once per process, so
        // every driver after the first opens it again.
        static void startaudio()
        {
            typeof(Microsoft.Xna.Framework.Audio.SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.OpenALSoundController")
                .GetMethod("EnsureInitialized", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WelriTra;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TranslationSuite.Tests
{
    /// <summary>
    /// Starts WelriTra through its own Program.Main, and runs a test's body inside the game loop
    /// once the start (up to PostGameInit) is done; then exits the game, which ends Main.
    /// </summary>
    public static class WelriTraProgram
    {
        static readonly Type xProgram = typeof(formMain).Assembly.GetType("WelriTra.Program");

        /// <summary>
        /// Mono's Application.StartupPath is the folder of the process's first argument, which
        /// here names the test host; Run names WelriTra.exe there while Main runs, as when the
        /// program is started, so that InitLoad finds defaultEnglish.vtf beside it.
        /// </summary>
        [DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int iCount, string[] asArgs);

        public static void Run(Action<formMain> xBody)
        {
            Exception xFailure = null;
            Timer xTimer = new Timer();
            xTimer.Interval = 20;
            xTimer.Tick += delegate
            {
                formMain xForm = (formMain)xProgram.GetField("form").GetValue(null);
                if (xForm == null || !Forms.Get<bool>(xForm, "bInitLoadComplete"))
                    return;
                xTimer.Stop();
                try
                {
                    xBody(xForm);
                }
                catch (Exception e)
                {
                    xFailure = e;
                }
                xForm.theGame.Exit();
            };
            xTimer.Start();
            // A message box that the test does not answer is closed here (Cancel), and fails it.
            List<string> lsUnanswered = new List<string>();
            Timer xWatchdog = new Timer();
            xWatchdog.Interval = 2000;
            xWatchdog.Tick += delegate
            {
                foreach (Form xBox in Forms.UnansweredMessageBoxes())
                {
                    lsUnanswered.Add(Forms.Get<string>(xBox, "msgbox_text"));
                    xBox.DialogResult = DialogResult.Cancel;
                }
            };
            xWatchdog.Start();
            string[] asHostArgs = Environment.GetCommandLineArgs();
            mono_runtime_set_main_args(1, new[] { System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WelriTra.exe") });
            try
            {
                xProgram.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                mono_runtime_set_main_args(asHostArgs.Length, asHostArgs);
                xTimer.Dispose();
                xWatchdog.Dispose();
                ((formMain)xProgram.GetField("form").GetValue(null)).Dispose();
                xProgram.GetField("form").SetValue(null, null);
            }
            if (xFailure != null)
                ExceptionDispatchInfo.Capture(xFailure).Throw();
            Assert.Empty(lsUnanswered);
        }
    }
}

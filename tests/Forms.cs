using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace TranslationSuite.Tests
{
    /// <summary>
    /// Reaches the forms' private members, and answers the modal message boxes that Mono shows, so
    /// that a test can run the code behind a button as the click would.
    /// </summary>
    public static class Forms
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object xOwner, string sName)
        {
            return (T)xOwner.GetType().GetField(sName, Any).GetValue(xOwner);
        }

        public static object Call(object xOwner, string sName, params object[] axArgs)
        {
            try
            {
                return xOwner.GetType().GetMethod(sName, Any).Invoke(xOwner, axArgs);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static List<Form> UnansweredMessageBoxes()
        {
            return Application.OpenForms.Cast<Form>().Where(xBox => xBox.GetType().Name == "MessageBoxForm" && xBox.DialogResult == DialogResult.None).ToList();
        }

        /// <summary>
        /// Runs xAction and answers each message box it opens with the next of the answers (OK once
        /// they run out); returns the texts of the boxes in the order they were shown.
        /// </summary>
        public static List<string> Answering(Action xAction, params DialogResult[] aenAnswers)
        {
            List<string> lsShown = new List<string>();
            Queue<DialogResult> qenAnswers = new Queue<DialogResult>(aenAnswers);
            Timer xTimer = new Timer();
            xTimer.Interval = 50;
            xTimer.Tick += delegate
            {
                foreach (Form xBox in UnansweredMessageBoxes())
                {
                    lsShown.Add(Get<string>(xBox, "msgbox_text"));
                    xBox.DialogResult = qenAnswers.Count > 0 ? qenAnswers.Dequeue() : DialogResult.OK;
                }
            };
            xTimer.Start();
            try
            {
                xAction();
            }
            finally
            {
                xTimer.Dispose();
            }
            return lsShown;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace PresentationControlPanel.Tests
{
    /// <summary>
    /// Answers the dialogs that a test's steps open, as a person would: a WinForms timer finds the
    /// open dialog and runs the next queued answer on it. A dialog that no answer expects is closed
    /// and fails the test, so nothing waits for ever.
    /// </summary>
    internal static class Dialogs
    {
        internal class Answer
        {
            public Func<Form, bool> When;
            public Action<Form> Act;
        }

        /// <summary>The text of each message box answered, in order.</summary>
        public static readonly List<string> Messages = new List<string>();

        private static readonly Queue<Answer> fAnswers = new Queue<Answer>();
        private static readonly Timer fTimer = new Timer { Interval = 50 };
        private static Exception fError;
        private static DateTime fWaitingSince = DateTime.Now;
        private static bool fPending;

        public static void start()
        {
            fTimer.Tick += tick;
            fTimer.Start();
        }

        /// <summary>Queues answers for the dialogs that the next steps open, in order.</summary>
        public static void answer(params Answer[] aAnswers)
        {
            foreach (Answer lAnswer in aAnswers)
                fAnswers.Enqueue(lAnswer);
        }

        /// <summary>A message box, answered with the button of that text.</summary>
        public static Answer message(string aButton)
        {
            return new Answer
            {
                When = f => f.GetType().Name == "MessageBoxForm",
                Act = f =>
                {
                    Messages.Add(text(f));
                    f.Controls.OfType<Button>().First(b => b.Text == aButton).PerformClick();
                }
            };
        }

        /// <summary>A form of the add-in's, once ready says so.</summary>
        public static Answer form<T>(Action<T> aAct, Func<T, bool> aReady = null) where T : Form
        {
            return new Answer { When = f => f is T && (aReady == null || aReady((T)f)), Act = f => aAct((T)f) };
        }

        public static Control find(Form aForm, string aName)
        {
            return aForm.Controls.Find(aName, true).Single();
        }

        public static void press(Form aForm, string aButton)
        {
            ((Button)find(aForm, aButton)).PerformClick();
        }

        public static void type(Form aForm, string aTextBox, string aText)
        {
            find(aForm, aTextBox).Text = aText;
        }

        /// <summary>Fails the test when an answer failed, or a dialog it expected never opened.</summary>
        public static void finish()
        {
            if (fError != null)
                throw new Exception("A dialog answer failed: " + fError.Message, fError);
            if (fAnswers.Count > 0)
                throw new Exception(fAnswers.Count + " expected dialog(s) never opened");
        }

        public static void reset()
        {
            fAnswers.Clear();
            Messages.Clear();
            fError = null;
        }

        /// <summary>A message box's text (Mono's message box keeps it in a field).</summary>
        private static string text(Form aForm)
        {
            FieldInfo lText = aForm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return (lText == null) ? "" : (string)lText.GetValue(aForm);
        }

        private static void tick(object sender, EventArgs e)
        {
            Form lTop = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
            if (lTop == null || fPending)
            {
                fWaitingSince = DateTime.Now;
                return;
            }
            if (fAnswers.Count > 0 && fAnswers.Peek().When(lTop))
            {
                Answer lAnswer = fAnswers.Dequeue();
                fPending = true;
                // Run outside the timer, so that a dialog that the answer opens is answered too.
                lTop.BeginInvoke((MethodInvoker)(() => act(lAnswer, lTop)));
            }
            else if ((DateTime.Now - fWaitingSince).TotalSeconds > 5)
            {
                fError = fError ?? new Exception("unanswered dialog '" + lTop.Text + "': " + text(lTop));
                lTop.Close();
                fWaitingSince = DateTime.Now;
            }
        }

        private static void act(Answer aAnswer, Form aForm)
        {
            fPending = false;
            fWaitingSince = DateTime.Now;
            try
            {
                aAnswer.Act(aForm);
            }
            catch (Exception e)
            {
                fError = fError ?? e;
                aForm.Close();
            }
        }
    }
}

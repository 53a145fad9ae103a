using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvvaVia.Tests
{
    /// <summary>
    /// Starts the program once, as Bootstrapper.Main does, on its own STA thread, and lets tests act
    /// on its windows through that thread. Modal windows and message boxes are found among the open
    /// forms and answered like a user would.
    /// </summary>
    public static class Ui
    {
        private static readonly Lazy<EvvaVia> main = new Lazy<EvvaVia>(Start);

        public static EvvaVia Main => main.Value;

        private static EvvaVia Start()
        {
            MethodInfo entry = typeof(EvvaVia).Assembly.GetType("Launcher.Bootstrapper").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            Thread thread = new Thread(() => entry.Invoke(null, null)) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return Poll(() => Application.OpenForms.OfType<EvvaVia>().FirstOrDefault(f => f.IsHandleCreated && f.Visible), 180);
        }

        /// <summary>Runs the action on the program's UI thread and waits for it.</summary>
        public static void Do(Action action)
        {
            Main.Invoke(action);
        }

        public static T Call<T>(Func<T> func)
        {
            return (T)Main.Invoke(func);
        }

        /// <summary>Runs the action on the UI thread without waiting: for actions that open a modal window.</summary>
        public static void Post(Action action)
        {
            Main.BeginInvoke(action);
        }

        /// <summary>Asks the UI thread until the probe gives a value (not null, not false).</summary>
        public static T WaitFor<T>(Func<T> probe, int seconds = 60)
        {
            return Poll(() => Call(probe), seconds);
        }

        public static TForm OpenForm<TForm>() where TForm : Form
        {
            return WaitFor(() => Application.OpenForms.OfType<TForm>().LastOrDefault(f => f.Visible));
        }

        /// <summary>
        /// Waits for a message box, answers it, waits until it is gone (the next one may follow at
        /// once) and gives its text.
        /// </summary>
        public static string AnswerMessageBox(DialogResult answer = DialogResult.OK, int seconds = 60)
        {
            Form box = WaitFor(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible), seconds);
            string text = Call(() =>
            {
                box.DialogResult = answer;
                return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            });
            WaitFor(() => !box.Visible, seconds);
            return text;
        }

        public static T Get<T>(object owner, string name)
        {
            Type type = owner.GetType();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            while (type != null)
            {
                FieldInfo field = type.GetField(name, flags);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
                PropertyInfo property = type.GetProperty(name, flags);
                if (property != null)
                {
                    return (T)property.GetValue(owner, null);
                }
                type = type.BaseType;
            }
            throw new MissingMemberException(owner.GetType().Name, name);
        }

        private static T Poll<T>(Func<T> probe, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (true)
            {
                T value = probe();
                if (value != null && !(value is bool b && !b))
                {
                    return value;
                }
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("Nothing came within " + seconds + " s.");
                }
                Thread.Sleep(100);
            }
        }
    }
}

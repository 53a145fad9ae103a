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

        /// <summary>
        /// A hidden control of the UI thread through which tests call it: the main window's own
        /// handle is made anew at times while modal windows come and go.
        /// </summary>
        private static Control invoker;

        private static Control Invoker
        {
            get
            {
                _ = Main; // starts the program, and with it the invoker, once
                return invoker;
            }
        }

        private static EvvaVia Start()
        {
            MethodInfo entry = typeof(EvvaVia).Assembly.GetType("Launcher.Bootstrapper").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            Thread thread = new Thread(() => entry.Invoke(null, null)) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            EvvaVia form = Poll(() => Application.OpenForms.OfType<EvvaVia>().FirstOrDefault(f => f.IsHandleCreated && f.Visible), 180);
            invoker = (Control)form.Invoke(new Func<Control>(() =>
            {
                Control control = new Control();
                control.CreateControl();
                return control;
            }));
            return form;
        }

        /// <summary>Runs the action on the program's UI thread and waits for it.</summary>
        public static void Do(Action action)
        {
            Invoker.Invoke(action);
        }

        public static T Call<T>(Func<T> func)
        {
            return (T)Invoker.Invoke(func);
        }

        /// <summary>Runs the action on the UI thread without waiting: for actions that open a modal window.</summary>
        public static void Post(Action action)
        {
            Invoker.BeginInvoke(action);
        }

        /// <summary>
        /// Runs the action on the UI thread once the condition holds, pumping the thread's messages
        /// (the program's progress updates) until then, so that none of them comes in between.
        /// </summary>
        public static void DoOnceTrue(Func<bool> condition, Action action, int seconds = 60)
        {
            Do(() =>
            {
                DateTime end = DateTime.Now.AddSeconds(seconds);
                while (!condition())
                {
                    if (DateTime.Now > end)
                    {
                        throw new TimeoutException("Nothing came within " + seconds + " s.");
                    }
                    Application.DoEvents();
                }
                action();
            });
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

        /// <summary>The message box on screen, if any; asked on the UI thread.</summary>
        public static Form ShownMessageBox()
        {
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
        }

        /// <summary>
        /// Waits for a message box, answers it, waits until it is gone (the next one may follow at
        /// once) and gives its text. The box is answered on its own thread: the program shows some
        /// from its workers.
        /// </summary>
        public static string AnswerMessageBox(DialogResult answer = DialogResult.OK, int seconds = 60)
        {
            Form box = WaitFor(ShownMessageBox, seconds);
            string text = (string)box.Invoke(new Func<string>(() =>
            {
                box.DialogResult = answer;
                return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            }));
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

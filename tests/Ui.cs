/*
 * Runs all window code of the tests on one background STA thread that executes queued actions in
 * order. Run hands a body to that thread and blocks the test until it finishes, then closes every
 * open form and rethrows any failure with its original stack. Inside a body, PumpUntil keeps
 * messages flowing while it waits. Answer handles modal windows, whose ShowDialog would otherwise
 * block the body, by acting on them from a timer that ticks in the modal loop.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace PacketKeysGenerator.Tests
{
    // 在自己的界面线程上驱动窗口，模态对话框由定时器回答，不会卡住测试
    public static class Ui
    {
        // Mono 的 WindowsFormsSynchronizationContext 只把消息送到一个线程，所以所有窗口都在这一个线程上
        private static readonly BlockingCollection<Action> s_Work = new BlockingCollection<Action>();

        static Ui()
        {
            Thread thread = new Thread(() => {
                // With this context current, an AsyncOperation created on this thread posts back
                // to it; posted work only runs while the thread pumps messages, as in ShowDialog,
                // DoEvents or PumpUntil.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action action in s_Work.GetConsumingEnumerable()) {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception error = null;
            ManualResetEventSlim finished = new ManualResetEventSlim();
            s_Work.Add(() => {
                try {
                    body();
                } catch (Exception e) {
                    error = e;
                }
                // Runs even when the body threw, so a failed test leaves no window open for the
                // next one.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) {
                    form.Close();
                }
                finished.Set();
            });
            // A body that hangs fails the test after 60 seconds; error is only read once finished
            // has been set.
            if (!finished.Wait(60000)) {
                throw new TimeoutException("the UI thread did not finish");
            }
            if (error != null) {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done()) {
                if (watch.ElapsedMilliseconds > 20000) {
                    throw new TimeoutException("the form did not get there");
                }
                // DoEvents handles pending messages, including Answer's timer ticks and posted
                // events, between checks 10 ms apart, up to 20 seconds in all.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // 第一个符合 match 的打开的窗口出现时，在界面线程上对它执行 act；返回的定时器在不再等待时释放
        public static IDisposable Answer(Func<Form, bool> match, Action<Form> act)
        {
            // A Windows Forms timer ticks on the thread that created it, so Answer has to be
            // called inside a Run body.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) => {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
                if (form != null) {
                    // Disposed before act so that act, which may pump messages or close forms,
                    // cannot cause a second answer.
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
            return timer;
        }

        // 消息框的文字（Mono 的 MessageBoxForm 把它存在 msgbox_text 里）
        public static string MessageText(Form messageBox)
        {
            return (string)Field(messageBox, "msgbox_text");
        }

        public static object Field(object target, string name)
        {
            // GetField with NonPublic does not find private fields declared on base classes, so
            // the loop checks each type up the hierarchy until one declares the field.
            for (Type type = target.GetType(); type != null; type = type.BaseType) {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null) {
                    return field.GetValue(target);
                }
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }
    }
}

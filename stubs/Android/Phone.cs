// Stand-in for the phone's side of Android: it launches the app as Android does, runs the app's main
// thread, delivers activity results, and holds the device state that the other stand-ins read: the
// network, the camera, and the user who answers dialogs, the camera and the gallery.
using System.Collections.Concurrent;
using System.Reflection;

namespace Android.App;

public static class Phone
{
    static readonly MainThread mainThread = new();

    public static bool Online { get; set; } = true;

    public static bool HasCamera { get; set; } = true;

    public static TextReader User { get; set; } = Console.In;

    public static Activity CurrentActivity { get; private set; }

    /// <summary>
    /// Creates the app's [Application] and runs its OnCreate, then creates its launcher activity and
    /// runs its OnCreate; the activity starts once that has returned.
    /// </summary>
    public static void Launch()
    {
        var types = typeof(Phone).Assembly.GetTypes();
        Run(() =>
        {
            var application = types.Single(type => type.IsDefined(typeof(ApplicationAttribute)));
            ((Application)Activator.CreateInstance(application, IntPtr.Zero, Runtime.JniHandleOwnership.DoNotTransfer)).OnCreate();
            var launcher = types.Single(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            CurrentActivity = (Activity)Activator.CreateInstance(launcher);
            CurrentActivity.Create();
        });
    }

    /// <summary>
    /// Runs the action on the main thread, then all that it leaves to do there, until the app is idle.
    /// </summary>
    public static void Run(Action action)
    {
        Post(action);
        mainThread.RunUntilIdle();
    }

    public static void Post(Action action) => mainThread.Post(_ => action(), null);

    /// <summary>
    /// An activity started for a result has finished: the current activity gets its result.
    /// </summary>
    public static void FinishActivity(int requestCode, Result resultCode) =>
        Post(() => CurrentActivity.DeliverResult(requestCode, resultCode));

    sealed class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new();
        int operations;

        public override void Post(SendOrPostCallback callback, object state) => queue.Add(() => callback(state));

        // Async void methods of the app count as work under way until they end.
        public override void OperationStarted() => Interlocked.Increment(ref operations);

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref operations);
            queue.Add(() => { });
        }

        public void RunUntilIdle()
        {
            var caller = Current;
            SetSynchronizationContext(this);
            try
            {
                while (queue.Count > 0 || Volatile.Read(ref operations) > 0)
                {
                    queue.Take()();
                }
            }
            finally
            {
                SetSynchronizationContext(caller);
            }
        }
    }
}

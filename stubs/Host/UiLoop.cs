// Part of the stand-in phone (stubs/Host): its UI thread.
using System.Runtime.ExceptionServices;

namespace StandInPhone;

/// <summary>
/// The phone's main thread: a queue of work that only the thread which created the loop runs,
/// exposed as a SynchronizationContext so that await continuations and async void handlers come
/// back to it, as they do on a device's UI thread.
/// </summary>
public sealed class UiLoop : SynchronizationContext
{
    readonly object _gate = new();
    readonly Queue<(SendOrPostCallback Callback, object? State)> _queue = new();
    int _pendingAsyncVoids;

    public UiLoop() => ThreadId = Environment.CurrentManagedThreadId;

    public int ThreadId { get; }
    public bool IsUiThread => Environment.CurrentManagedThreadId == ThreadId;
    /// <summary>async void methods (event handlers, BeginInvokeOnMainThread(async () => ..)) not yet finished.</summary>
    public int PendingAsyncVoids => Volatile.Read(ref _pendingAsyncVoids);

    public override void Post(SendOrPostCallback d, object? state)
    {
        lock (_gate) { _queue.Enqueue((d, state)); Monitor.PulseAll(_gate); }
    }

    public override void Send(SendOrPostCallback d, object? state)
    {
        if (IsUiThread) { d(state); return; }
        using var done = new ManualResetEventSlim();
        ExceptionDispatchInfo? error = null;
        Post(_ => { try { d(state); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } finally { done.Set(); } }, null);
        done.Wait();
        error?.Throw();
    }

    // AsyncVoidMethodBuilder calls these on the context current when an async void method starts/ends.
    public override void OperationStarted() => Interlocked.Increment(ref _pendingAsyncVoids);
    public override void OperationCompleted()
    {
        Interlocked.Decrement(ref _pendingAsyncVoids);
        lock (_gate) Monitor.PulseAll(_gate);
    }

    public override SynchronizationContext CreateCopy() => this;

    /// <summary>Runs queued work until <paramref name="done"/> holds and the queue is empty.</summary>
    public void RunUntil(Func<bool> done, TimeSpan timeout, string what)
    {
        if (!IsUiThread) throw new InvalidOperationException("The UI loop can only be pumped by the thread that created it.");
        var deadline = DateTime.UtcNow + timeout;
        var previous = Current;
        SetSynchronizationContext(this);
        try
        {
            while (true)
            {
                (SendOrPostCallback Callback, object? State) item = default;
                bool got;
                lock (_gate) { got = _queue.Count > 0; if (got) item = _queue.Dequeue(); }
                if (got) { item.Callback!(item.State); continue; } // an exception here is the app crashing: it propagates
                if (done()) { lock (_gate) if (_queue.Count == 0) return; continue; }
                var left = deadline - DateTime.UtcNow;
                if (left <= TimeSpan.Zero)
                    throw new TimeoutException($"Timed out after {timeout} waiting for {what} ({PendingAsyncVoids} async void method(s) pending).");
                lock (_gate)
                    if (_queue.Count == 0) // woken by Post/OperationCompleted, or every 20 ms to re-check done()
                        Monitor.Wait(_gate, left < TimeSpan.FromMilliseconds(20) ? left : TimeSpan.FromMilliseconds(20));
            }
        }
        finally { SetSynchronizationContext(previous); }
    }
}

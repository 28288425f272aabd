// Stands in for Android.OS.Looper and the main thread's message queue of Mono.Android: one UI thread
// with its own SynchronizationContext; the host waits on it until it is idle.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.OS
{
	internal sealed class Looper
	{
		static Looper main;
		readonly Queue<Action> queue = new Queue<Action>();
		readonly object gate = new object();
		readonly Thread thread;
		int running, asyncOps;
		internal int HttpInFlight;
		internal readonly UiContext Context;

		public static Looper MainLooper => main ??= new Looper();

		Looper()
		{
			Context = new UiContext(this);
			HttpWatch.Start(this);
			thread = new Thread(Loop) { IsBackground = true, Name = "main" };
			thread.Start();
		}

		internal bool IsCurrent => Thread.CurrentThread == thread;

		internal void Post(Action a)
		{
			lock (gate) { queue.Enqueue(a); Monitor.PulseAll(gate); }
		}

		// Runs the action on the UI thread and waits for it (the host's calls into the app go through here).
		internal void Run(Action a)
		{
			if (IsCurrent) { a(); return; }
			Exception error = null;
			using var done = new ManualResetEventSlim();
			Post(() => { try { a(); } catch (Exception e) { error = e; } finally { done.Set(); } });
			done.Wait();
			if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
		}

		void Loop()
		{
			SynchronizationContext.SetSynchronizationContext(Context);
			while (true)
			{
				Action a;
				lock (gate)
				{
					while (queue.Count == 0) Monitor.Wait(gate);
					a = queue.Dequeue();
					running = 1;
				}
				try { a(); }
				catch (Exception e) { Android.Host.AppHost.Event("crash", e.GetType().Name + ": " + e.Message); Console.Error.WriteLine("[ui] " + e); }
				finally { lock (gate) { running = 0; Monitor.PulseAll(gate); } }
			}
		}

		static bool Safe(Func<bool> f) { try { return f(); } catch (InvalidOperationException) { return false; } }

		internal void OperationStarted() => Interlocked.Increment(ref asyncOps);
		internal void OperationCompleted() { Interlocked.Decrement(ref asyncOps); lock (gate) Monitor.PulseAll(gate); }

		bool Busy => queue.Count > 0 || running > 0 || Volatile.Read(ref HttpInFlight) > 0;

		// Waits until nothing is queued or running and no request is in flight. async void handlers that are still
		// awaiting (a delay, a dialog the user must answer) count as busy until a dialog is open or they stall.
		internal void WaitIdle(Func<bool> waitingForUser, int stallMs = 3000, int timeoutMs = 120000)
		{
			var sw = Stopwatch.StartNew();
			var quiet = Stopwatch.StartNew();
			while (sw.ElapsedMilliseconds < timeoutMs)
			{
				bool busy;
				lock (gate) busy = Busy;
				if (busy) quiet.Restart();
				else if (Volatile.Read(ref asyncOps) == 0 || Safe(waitingForUser) || quiet.ElapsedMilliseconds > stallMs)
				{
					if (quiet.ElapsedMilliseconds >= 30) return;
				}
				lock (gate) Monitor.Wait(gate, 10);
			}
		}
	}

	sealed class UiContext : SynchronizationContext
	{
		readonly Looper looper;
		public UiContext(Looper l) { looper = l; }
		public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state));
		public override void Send(SendOrPostCallback d, object state) => looper.Run(() => d(state));
		public override void OperationStarted() => looper.OperationStarted();
		public override void OperationCompleted() => looper.OperationCompleted();
		public override SynchronizationContext CreateCopy() => this;
	}

	// Counts HTTP requests in flight through the framework's HttpClient diagnostics.
	sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
	{
		readonly Looper looper;
		HttpWatch(Looper l) { looper = l; }
		internal static void Start(Looper l) => DiagnosticListener.AllListeners.Subscribe(new HttpWatch(l));
		public void OnNext(DiagnosticListener value)
		{
			if (value.Name == "HttpHandlerDiagnosticListener") value.Subscribe(this, (name, a, b) => name.StartsWith("System.Net.Http.HttpRequestOut"));
		}
		public void OnNext(KeyValuePair<string, object> e)
		{
			if (e.Key.EndsWith(".Start")) Interlocked.Increment(ref looper.HttpInFlight);
			else if (e.Key.EndsWith(".Stop")) { Interlocked.Decrement(ref looper.HttpInFlight); looper.Post(() => { }); }
		}
		public void OnCompleted() { }
		public void OnError(Exception error) { }
	}
}

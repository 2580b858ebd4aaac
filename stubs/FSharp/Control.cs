// Stand-in for the F# 1.9 runtime's Microsoft.FSharp.Control: only the members that SdlSimple
// calls, written from its callers, doing the work through .NET.
namespace Microsoft.FSharp.Control {
  public delegate void Handler<T>(object sender, T args);

  public interface IEvent<TDel, T> {
    void Add(Microsoft.FSharp.Core.FastFunc<T, Microsoft.FSharp.Core.Unit> callback);
  }

  public static class EventModule {
    // A fire function and the event it fires: firing calls every listener.
    public static Microsoft.FSharp.Core.Tuple<Microsoft.FSharp.Core.FastFunc<T, Microsoft.FSharp.Core.Unit>, IEvent<Handler<T>, T>> create<T>() {
      Event<T> source = new Event<T>();
      return new Microsoft.FSharp.Core.Tuple<Microsoft.FSharp.Core.FastFunc<T, Microsoft.FSharp.Core.Unit>, IEvent<Handler<T>, T>>(source, source);
    }

    public static void listen<T, TDel>(Microsoft.FSharp.Core.FastFunc<T, Microsoft.FSharp.Core.Unit> callback, IEvent<TDel, T> source) {
      source.Add(callback);
    }

    // Listeners may be added from one thread while another fires.
    private sealed class Event<T> : Microsoft.FSharp.Core.FastFunc<T, Microsoft.FSharp.Core.Unit>, IEvent<Handler<T>, T> {
      private readonly System.Collections.Generic.List<Microsoft.FSharp.Core.FastFunc<T, Microsoft.FSharp.Core.Unit>> listeners = new System.Collections.Generic.List<Microsoft.FSharp.Core.FastFunc<T, Microsoft.FSharp.Core.Unit>>();

      public void Add(Microsoft.FSharp.Core.FastFunc<T, Microsoft.FSharp.Core.Unit> callback) {
        lock (this.listeners) {
          this.listeners.Add(callback);
        }
      }

      public override Microsoft.FSharp.Core.Unit Invoke(T args) {
        Microsoft.FSharp.Core.FastFunc<T, Microsoft.FSharp.Core.Unit>[] now;
        lock (this.listeners) {
          now = this.listeners.ToArray();
        }
        foreach (Microsoft.FSharp.Core.FastFunc<T, Microsoft.FSharp.Core.Unit> listener in now) {
          listener.Invoke(args);
        }
        return null;
      }
    }
  }

  // A computation that runs when it is started, not when it is built.
  public class Async<T> {
    internal readonly System.Func<T> Run;
    internal Async(System.Func<T> run) {
      this.Run = run;
    }
  }

  public class AsyncBuilder {
    public Async<T> Delay<T>(Microsoft.FSharp.Core.FastFunc<Microsoft.FSharp.Core.Unit, Async<T>> body) {
      return new Async<T>(() => body.Invoke(null).Run());
    }

    public Async<Microsoft.FSharp.Core.Unit> Zero() {
      return new Async<Microsoft.FSharp.Core.Unit>(() => null);
    }

    public Async<T> Combine<T>(Async<Microsoft.FSharp.Core.Unit> first, Async<T> second) {
      return new Async<T>(() => {
        first.Run();
        return second.Run();
      });
    }

    public Async<Microsoft.FSharp.Core.Unit> While(Microsoft.FSharp.Core.FastFunc<Microsoft.FSharp.Core.Unit, bool> test, Async<Microsoft.FSharp.Core.Unit> body) {
      return new Async<Microsoft.FSharp.Core.Unit>(() => {
        while (test.Invoke(null)) {
          body.Run();
        }
        return null;
      });
    }

    public Async<Microsoft.FSharp.Core.Unit> For<T>(System.Collections.Generic.IEnumerable<T> items, Microsoft.FSharp.Core.FastFunc<T, Async<Microsoft.FSharp.Core.Unit>> body) {
      return new Async<Microsoft.FSharp.Core.Unit>(() => {
        foreach (T item in items) {
          body.Invoke(item).Run();
        }
        return null;
      });
    }

    public Async<T> TryWith<T>(Async<T> body, Microsoft.FSharp.Core.FastFunc<System.Exception, Async<T>> handler) {
      return new Async<T>(() => {
        try {
          return body.Run();
        } catch (System.Exception error) {
          return handler.Invoke(error).Run();
        }
      });
    }
  }

  public static class Async {
    // Runs the computation on a new foreground thread: the program lives until it ends.
    public static void Spawn(Async<Microsoft.FSharp.Core.Unit> computation) {
      // Unlike this stub, F#'s Async.Spawn queues the computation on the .NET thread pool, whose
      // background threads do not keep the program alive.
      new System.Threading.Thread(() => computation.Run()).Start();
    }
  }
}

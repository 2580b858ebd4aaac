using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Core;
using Tao.Sdl;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// The loop's tests share SdlSimple's static state, so they run in the order of their names.
public class ByName : ITestCaseOrderer {
    public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase {
      return testCases.OrderBy(test => test.TestMethod.Method.Name, StringComparer.Ordinal);
    }
}

// A FastFunc that runs a test's action.
internal class Call<T> : FastFunc<T, Unit> {
    private readonly Action<T> action;
    internal Call(Action<T> action) {
      this.action = action;
    }
    public override Unit Invoke(T value) {
      this.action(value);
      return null;
    }
}

// Runs SdlSimple's loop as a game does, on SDL's dummy video driver (SDL_VIDEODRIVER=dummy).
internal static class Loop {
    internal const int Width = 320;
    internal const int Height = 240;
    private static readonly StringWriter printed = new StringWriter();
    private static readonly TextWriter console = TextWriter.Synchronized(printed);
    internal static bool running;

    static Loop() {
      Console.SetOut(Loop.console);
    }

    internal static string Printed() {
      lock (Loop.console) {
        return Loop.printed.ToString();
      }
    }

    internal static void Start(int depth) {
      Assert.False(Loop.running);
      SdlSimple.SdlSimpleSetup(Loop.Width, Loop.Height, depth, false);
      Loop.running = true;
    }

    internal static void EnsureRunning() {
      if (!Loop.running) {
        Loop.Start(32);
      }
    }

    // Runs inside once inside a frame, after the screen is cleared, and rethrows what it throws.
    internal static void InFrame(Action inside) {
      ManualResetEventSlim done = new ManualResetEventSlim();
      Exception failure = null;
      SdlSimple.drawn("probe").Delay(new Call<Unit>(unit => {
        if (!done.IsSet) {
          try {
            inside();
          } catch (Exception e) {
            failure = e;
          }
          done.Set();
        }
      }));
      Assert.True(done.Wait(5000), "no frame ran the probe");
      SdlSimple.cls("probe");
      if (failure != null) {
        throw failure;
      }
    }

    internal static int Pixel32(int x, int y) {
      return System.Runtime.InteropServices.Marshal.ReadInt32(SdlSimple.sdlBuffer, 4 * (y * Loop.Width + x)) & 0xFFFFFF;
    }

    internal static void Push(Sdl.SDL_Event e) {
      Assert.Equal(0, Sdl.SDL_PushEvent(ref e));
    }

    internal static void Key(byte type, int sym) {
      Sdl.SDL_Event e = new Sdl.SDL_Event();
      e.key.type = type;
      e.key.keysym.sym = sym;
      Loop.Push(e);
    }

    internal static bool WaitFor(Func<bool> condition) {
      for (int i = 0; i < 500 && !condition(); i++) {
        Thread.Sleep(10);
      }
      return condition();
    }

    // Escape's key up ends the loop: "done." is printed and SDL quits.
    internal static void Escape() {
      int before = Loop.Printed().Split("done.").Length;
      Loop.Key(3, 27);
      Assert.True(Loop.WaitFor(() => Loop.Printed().Split("done.").Length > before), "the loop did not end");
      Assert.True(Loop.WaitFor(() => Sdl.SDL_WasInit(0xFFFF) == 0), "SDL did not quit");
      Loop.running = false;
    }
}

/*
 * Tests that run SdlSimple's frame loop on SDL's dummy driver, using Loop to start it at a given
 * depth, run code inside a frame, push SDL events and end it with Escape. The ByName orderer runs
 * the tests in name order because they share SdlSimple's static state. T01 to T03 each start and
 * end their own loop. T04 starts one at 32 bits and leaves it running for T05 to T11, which only
 * call EnsureRunning, and T12 ends it. Drawing checks read the screen buffer directly: Pixel32 at
 * 32 bits, and raw bytes at 8 and 24 bits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Tao.Sdl;
using Xunit;

// The jobs of SdlSimple's loop, each through its own calls inside the running loop.
[TestCaseOrderer("ByName", "SdlSimple.Tests")]
public class LoopTests {
    private const string InstalledPalette = "/usr/local/share/libpcxf/palette.gpl";

    /// <summary>
    /// Volatile.Read is used because the loop's thread increments the count while the test thread
    /// reads it.
    /// </summary>
    private static int Ran(Count count) {
      return Volatile.Read(ref count.runs);
    }

    /// <summary>
    /// A drawing or event action that only counts its runs; Interlocked keeps increments from the
    /// loop's thread from being lost.
    /// </summary>
    internal class Count : FastFunc<Unit, Unit> {
      internal int runs;
      public override Unit Invoke(Unit unit) {
        Interlocked.Increment(ref this.runs);
        return null;
      }
    }

    [Fact]
    public void T01_Depth8ShowsPaletteGpl() {
      Loop.Start(8);
      try {
        Loop.InFrame(() => {
          // palette.gpl's red is entry 180; SDL's own palette has it at 224.
          int red = SdlSimple.colour(255, 0, 0);
          Assert.Equal(180, red);
          SdlSimple.pixel(red, 3, 3);
          // At 8 bits each pixel is one byte, so (3, 3) is at offset 3 * 320 + 3 = 963.
          Assert.Equal(180, Marshal.ReadByte(SdlSimple.sdlBuffer, 3 * Loop.Width + 3));
          IntPtr format = Marshal.PtrToStructure<Sdl.SDL_Surface>(SdlSimple.sdlScreen).format;
          // Follows format to palette to colors: the palette pointer is the format's first field,
          // and colors sits 8 bytes into the palette, after its 4-byte count padded on a 64-bit
          // machine.
          IntPtr colors = Marshal.ReadIntPtr(Marshal.ReadIntPtr(format), 8);
          // Each SDL_Color takes 4 bytes, so entry 180 starts at byte 720.
          Assert.Equal(new byte[] { 255, 0, 0 }, new[] { Marshal.ReadByte(colors, 4 * 180), Marshal.ReadByte(colors, 4 * 180 + 1), Marshal.ReadByte(colors, 4 * 180 + 2) });
        });
      } finally {
        // Escape runs in finally, so a failed check still stops the loop and the next Start finds
        // running false.
        Loop.Escape();
      }
    }

    [Fact]
    public void T02_Depth8GoesOnWithoutPalette() {
      // Moving the installed palette away makes depth-8 setup run without it; the finally puts it
      // back even when a check fails.
      File.Move(LoopTests.InstalledPalette, LoopTests.InstalledPalette + ".away");
      try {
        Loop.Start(8);
        // With no palette.gpl, red falls back to SDL's own entry.
        Loop.InFrame(() => Assert.Equal(224, SdlSimple.colour(255, 0, 0)));
        Loop.Escape();
      } finally {
        File.Move(LoopTests.InstalledPalette + ".away", LoopTests.InstalledPalette);
      }
    }

    [Fact]
    public void T03_Depth24FramesStartCleared() {
      Loop.Start(24);
      try {
        // At 24 bits a pixel takes 3 bytes, so the last pixel starts at 3 * (320 * 240 - 1) =
        // 230397.
        int last = 3 * (Loop.Width * Loop.Height - 1);
        Loop.InFrame(() => SdlSimple.pixel(SdlSimple.colour(255, 255, 255), Loop.Width - 1, Loop.Height - 1));
        // The second frame must find the white pixel gone.
        Loop.InFrame(() => Assert.Equal(new byte[3], new[] { Marshal.ReadByte(SdlSimple.sdlBuffer, last), Marshal.ReadByte(SdlSimple.sdlBuffer, last + 1), Marshal.ReadByte(SdlSimple.sdlBuffer, last + 2) }));
      } finally {
        Loop.Escape();
      }
    }

    [Fact]
    public void T04_DepthOutsideTheListRunsAt32() {
      // 12 is not a supported depth, so the screen comes up at 32 bits; this loop is left running
      // for the tests that follow.
      Loop.Start(12);
      Sdl.SDL_Surface screen = Marshal.PtrToStructure<Sdl.SDL_Surface>(SdlSimple.sdlScreen);
      // Byte 8 of the pixel format, just after its palette pointer, is the bits per pixel.
      Assert.Equal(new[] { Loop.Width, Loop.Height, 32 }, new int[] { screen.w, screen.h, Marshal.ReadByte(screen.format, 8) });
    }

    [Fact]
    public void T05_DrawActionsRunEveryFrameUntilRemoved() {
      Loop.EnsureRunning();
      Count a = new Count();
      Count b = new Count();
      Count unnamed = new Count();
      Count direct = new Count();
      // Actions are added in four ways: named with drawn, unnamed with draw, and by firing Draw
      // straight through drawfire.
      SdlSimple.drawn("a").Delay(a);
      SdlSimple.drawn("b").Delay(b);
      SdlSimple.draw.Delay(unnamed);
      SdlSimple.drawfire.Invoke(SdlSimple.sdldraw.Draw("direct", direct));
      // More than 3 runs each shows that the actions repeat frame after frame.
      Assert.True(Loop.WaitFor(() => new[] { a, b, unnamed, direct }.All(count => Ran(count) > 3)));

      SdlSimple.cls("a");
      // cls given a number (7 here) stops the action added unnamed through draw, as the checks
      // below require.
      SdlSimple.cls(7);
      SdlSimple.drawfire.Invoke(SdlSimple.sdldraw.Erase("direct"));
      // One empty frame lets the removals take effect before the counts are taken; the two frames
      // after it must leave those counts unchanged while b keeps counting.
      Loop.InFrame(() => { });
      int[] stopped = { Ran(a), Ran(unnamed), Ran(direct) };
      int bBefore = Ran(b);
      Loop.InFrame(() => { });
      Loop.InFrame(() => { });
      Assert.Equal(stopped, new[] { Ran(a), Ran(unnamed), Ran(direct) });
      Assert.True(Ran(b) > bBefore);
      // Removes b so frames in later tests no longer run it.
      SdlSimple.drawfire.Invoke(SdlSimple.sdldraw.UnDraw("b"));
    }

    [Fact]
    public void T06_LineRectangleAndPixelsDrawInTheirColour() {
      Loop.EnsureRunning();
      Loop.InFrame(() => {
        int green = SdlSimple.colour(0, 255, 0);
        Assert.Equal(0x00FF00, green);
        // line returns its end point.
        Microsoft.FSharp.Core.Tuple<int, int> end = SdlSimple.line(green, 10, 10, 50, 10);
        Assert.Equal((50, 10), (end.Item1, end.Item2));
        // The line covers both ends, (10,10) and (50,10), and stops there: (51,10) stays black.
        Assert.Equal(new[] { green, green, green, 0 }, new[] { Loop.Pixel32(10, 10), Loop.Pixel32(30, 10), Loop.Pixel32(50, 10), Loop.Pixel32(51, 10) });

        int orange = SdlSimple.colour(255, 128, 0);
        SdlSimple.rectangle(orange, 60, 20, 100, 60);
        // Only the outline is drawn: the midpoint of each side is orange, while the centre (80,40)
        // stays black.
        Assert.Equal(new[] { orange, orange, orange, orange, 0 }, new[] { Loop.Pixel32(60, 40), Loop.Pixel32(100, 40), Loop.Pixel32(80, 20), Loop.Pixel32(80, 60), Loop.Pixel32(80, 40) });

        SdlSimple.pixel(SdlSimple.colour(1, 2, 3), 200, 100);
        // A pixel off the screen must not throw.
        SdlSimple.pixel(green, -5, Loop.Height + 10);
        Assert.Equal(0x010203, Loop.Pixel32(200, 100));
      });
    }

    /// <summary>
    /// Counts the pixels of exactly this colour in the width-by-height box whose corner is (x, y).
    /// </summary>
    private static int Shown(int colour, int x, int y, int width, int height) {
      int count = 0;
      for (int j = y; j < y + height; j++) {
        for (int i = x; i < x + width; i++) {
          count += (Loop.Pixel32(i, j) == colour) ? 1 : 0;
        }
      }
      return count;
    }

    [Fact]
    public void T07_TextOfEachTypeAndTheFrameRate() {
      Loop.EnsureRunning();
      Loop.InFrame(() => {
        int red = SdlSimple.colour(255, 0, 0);
        SdlSimple.write(red, "ab", 10, 100);
        SdlSimple.write(red, 42, 10, 120);
        SdlSimple.write(red, 2.5, 10, 140);
        SdlSimple.writey<string>("x", 10, 160);
        // Each text row, 8 pixels high, must light more than 10 red pixels in its first 24
        // columns, and the empty rows 150 to 157 must have none.
        Assert.All(new[] { 100, 120, 140 }, y => Assert.True(Shown(red, 10, y, 24, 8) > 10));
        // writey takes no colour and draws in white.
        Assert.True(Shown(0xFFFFFF, 10, 160, 8, 8) > 5);
        Assert.Equal(0, Shown(red, 10, 150, 24, 8));
        // The loop's "NN fps", in white at the top left.
        Assert.True(Shown(0xFFFFFF, 40, 0, 24, 8) > 10);
        Assert.True(Shown(0xFFFFFF, 10, 0, 16, 8) > 5);
      });
      // write takes a string, an int or a double; a float (Single) throws with this message,
      // checked outside a frame.
      Exception unsupported = Assert.Throws<Exception>(() => SdlSimple.write(0, 1.5f, 10, 10));
      Assert.Equal("data type not supported.", unsupported.Message);
    }

    [Fact]
    public void T08_InputReachesEventsAndOnevent() {
      Loop.EnsureRunning();
      List<SdlSimple.sdlevent> got = new List<SdlSimple.sdlevent>();
      // Every event must reach the events listeners in the order it was pushed, while the onevent
      // action runs only for an exact match.
      EventModule.listen<SdlSimple.sdlevent, Handler<SdlSimple.sdlevent>>(new Call<SdlSimple.sdlevent>(e => { lock (got) { got.Add(e); } }), SdlSimple.events);
      Count spaces = new Count();
      SdlSimple.onevent(SdlSimple.sdlevent.KeyDown(32)).Delay(spaces);

      // SDL 1.2 event types: 2 and 3 are key down and up, 4 is motion, 5 and 6 are button down and
      // up, 7 is a joystick axis, and 10 and 11 are joystick button down and up.
      Loop.Key(2, 32);
      Loop.Key(3, 32);
      Loop.Key(2, 33);
      Sdl.SDL_Event e = new Sdl.SDL_Event();
      e.motion.type = 4;
      e.motion.x = 10;
      e.motion.y = 20;
      Loop.Push(e);
      e = new Sdl.SDL_Event();
      e.button.type = 5;
      e.button.button = 1;
      Loop.Push(e);
      e.button.type = 6;
      e.button.button = 3;
      Loop.Push(e);
      // Joystick 0's events become the cases ending in 1, and joystick 1's the cases ending in 2.
      for (byte joystick = 0; joystick < 2; joystick++) {
        e = new Sdl.SDL_Event();
        e.jaxis.type = 7;
        e.jaxis.which = joystick;
        e.jaxis.axis = 1;
        e.jaxis.val = -300;
        Loop.Push(e);
        e = new Sdl.SDL_Event();
        e.jbutton.which = joystick;
        e.jbutton.button = 4;
        e.jbutton.type = 10;
        Loop.Push(e);
        e.jbutton.type = 11;
        Loop.Push(e);
      }
      // 12 events in all: 3 keys, 1 motion, 2 buttons, and 3 for each of the 2 joysticks.
      Assert.True(Loop.WaitFor(() => { lock (got) { return got.Count >= 12; } }));

      SdlSimple.sdlevent[] expected = {
        SdlSimple.sdlevent.KeyDown(32), SdlSimple.sdlevent.KeyUp(32), SdlSimple.sdlevent.KeyDown(33),
        SdlSimple.sdlevent.MouseMove(10, 20), SdlSimple.sdlevent.MouseDown(1), SdlSimple.sdlevent.MouseUp(3),
        SdlSimple.sdlevent.JoyAxis1(1, -300), SdlSimple.sdlevent.JoyButtonDown1(4), SdlSimple.sdlevent.JoyButtonUp1(4),
        SdlSimple.sdlevent.JoyAxis2(1, -300), SdlSimple.sdlevent.JoyButtonDown2(4), SdlSimple.sdlevent.JoyButtonUp2(4)
      };
      lock (got) {
        Assert.Equal(expected, got);
      }
      // Only KeyDown 32 matched; KeyUp 32 and KeyDown 33 did not.
      Assert.Equal(1, Ran(spaces));
    }

    [Fact]
    public void T09_KeyNamesAreSdls() {
      Loop.EnsureRunning();
      // Each code pairs in order with the name SDL gives it.
      Assert.Equal(new[] { "space", "a", "escape", "up" }, new[] { 32, 97, 27, 273 }.Select(SdlSimple.scancodeToKey));
    }

    private static readonly string Image = Path.Combine(AppContext.BaseDirectory, "image.pcx");

    [Fact]
    public void T10_StoredImageIsDisplayed() {
      Loop.EnsureRunning();
      IntPtr image = SdlSimple.store(LoopTests.Image);
      // image.pcx: 32 by 32, its top half red, its bottom half blue.
      Loop.InFrame(() => {
        SdlSimple.display(image, 20, 30);
        // The image covers x 20 to 51 and y 30 to 61: rows 30 to 45 are red, rows 46 to 61 are
        // blue, and (52,45), just past the right edge, stays black.
        Assert.Equal(new[] { 0xFF0000, 0xFF0000, 0x0000FF, 0 }, new[] { Loop.Pixel32(20, 30), Loop.Pixel32(51, 45), Loop.Pixel32(35, 61), Loop.Pixel32(52, 45) });
      });
    }

    [Fact]
    public void T11_Display360TurnsEachAngleOnce() {
      Loop.EnsureRunning();
      Microsoft.FSharp.Core.Tuple<IntPtr[], bool[]> turning = SdlSimple.store360(LoopTests.Image);
      IntPtr[] images = turning.Item1;
      bool[] made = turning.Item2;
      Loop.InFrame(() => {
        // -90 turns the image as 270 does, a quarter clockwise: its red top half goes right.
        SdlSimple.display360(images, made, -90, 100, 50);
        // (104,66) lies in the left half, now blue, and (126,66) in the right half, now red.
        Assert.Equal(new[] { 0x0000FF, 0xFF0000 }, new[] { Loop.Pixel32(104, 66), Loop.Pixel32(126, 66) });
      });
      // The 270 image is kept so later calls can be shown to reuse it rather than make it again.
      IntPtr quarter = images[270];
      // Only angle 0 is made up front, and -90 made only 270.
      Assert.Equal(new[] { 0, 270 }, Enumerable.Range(0, 360).Where(angle => made[angle]));
      Loop.InFrame(() => {
        // 450, 360 and -450 reduce to 90, 0 and 270. At 90 red turns to the left, at 0 red stays
        // on top (260,54) above blue (260,76), and -450 reuses 270.
        SdlSimple.display360(images, made, 450, 200, 50);
        SdlSimple.display360(images, made, 360, 250, 50);
        SdlSimple.display360(images, made, -450, 100, 50);
        Assert.Equal(new[] { 0xFF0000, 0x0000FF, 0xFF0000, 0x0000FF, 0x0000FF, 0xFF0000 }, new[] { Loop.Pixel32(204, 66), Loop.Pixel32(226, 66), Loop.Pixel32(260, 54), Loop.Pixel32(260, 76), Loop.Pixel32(104, 66), Loop.Pixel32(126, 66) });
      });
      Assert.Equal(quarter, images[270]);
      // Only 90 was new, so the made angles are now 0, 90 and 270.
      Assert.Equal(new[] { 0, 90, 270 }, Enumerable.Range(0, 360).Where(angle => made[angle]));
    }

    [Fact]
    public void T12_EscapeEndsTheLoop() {
      Loop.EnsureRunning();
      Count frames = new Count();
      SdlSimple.drawn("frames").Delay(frames);
      Loop.InFrame(() => { });
      Loop.Escape();
      // The count must stay fixed for 100 ms after Escape, which shows no more frames run.
      int after = Ran(frames);
      Thread.Sleep(100);
      Assert.Equal(after, Ran(frames));
      // The loop's last output is "done." followed by a newline.
      Assert.EndsWith("done.\n", Loop.Printed());
    }
}

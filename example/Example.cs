// SdlSimple's example: a window with shapes, text and an image still and turning; every event is
// printed; space removes the shapes; Escape ends it. The first argument is the depth (32 if none).
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static class Example {
    internal static IntPtr still;
    internal static Microsoft.FSharp.Core.Tuple<IntPtr[],bool[]> turning;

    public static void Main(string[] args) {
      // A first argument that is not a number makes int.Parse throw before SDL is set up.
      int depth = (args.Length > 0) ? int.Parse(args[0]) : 32;
      SdlSimple.SdlSimpleSetup(640, 480, depth, false);
      string image = System.IO.Path.Combine(AppContext.BaseDirectory, "image.pcx");
      // Both images are loaded once and kept in static fields, so ImagesDrawing, which runs each
      // frame, only displays them.
      Example.still = SdlSimple.store(image);
      Example.turning = SdlSimple.store360(image);
      // Named drawings stay with the loop and run again every frame; the name "shapes" is what
      // lets RemoveShapes take this one away with cls.
      SdlSimple.drawn("shapes").Delay(new Example.ShapesDrawing());
      SdlSimple.drawn("text").Delay(new Example.TextDrawing());
      SdlSimple.drawn("images").Delay(new Example.ImagesDrawing());
      // PrintEvent hears every event, including the space key that RemoveShapes also answers.
      Microsoft.FSharp.Control.EventModule.listen<SdlSimple.sdlevent, Handler<SdlSimple.sdlevent>>(new Example.PrintEvent(), SdlSimple.events);
      SdlSimple.onevent(SdlSimple.sdlevent.KeyDown(32)).Delay(new Example.RemoveShapes());
    }

    internal class ShapesDrawing : FastFunc<Unit, Unit> {
      public override Unit Invoke(Unit unit) {
        SdlSimple.line(SdlSimple.colour(255, 255, 0), 20, 40, 300, 200);
        SdlSimple.rectangle(SdlSimple.colour(0, 255, 0), 40, 220, 300, 330);
        // x steps by 4 from 0 to 96, giving 25 dots from 100 to 196 on row 260.
        for (int x = 0; x < 100; x += 4) {
          SdlSimple.pixel(SdlSimple.colour(255, 0, 255), 100 + x, 260);
        }
        return null;
      }
    }

    internal class TextDrawing : FastFunc<Unit, Unit> {
      public override Unit Invoke(Unit unit) {
        SdlSimple.write(SdlSimple.colour(0, 255, 255), "SdlSimple", 20, 380);
        SdlSimple.write(SdlSimple.colour(255, 128, 0), 42, 20, 400);
        SdlSimple.write(SdlSimple.colour(255, 128, 0), 3.25, 60, 400);
        SdlSimple.writey<string>("space: shapes away, Escape: end", 20, 420);
        return null;
      }
    }

    internal class ImagesDrawing : FastFunc<Unit, Unit> {
      public override Unit Invoke(Unit unit) {
        SdlSimple.display(Example.still, 400, 80);
        // The angle follows the clock: TickCount64 counts milliseconds, so dividing by 20 gives 50
        // degrees a second, and the remainder keeps it between 0 and 359; at 10000 ms it is 500 %
        // 360 = 140.
        SdlSimple.display360(Example.turning.Item1, Example.turning.Item2, (int)(Environment.TickCount64 / 20L % 360L), 480, 200);
        return null;
      }
    }

    internal class RemoveShapes : FastFunc<Unit, Unit> {
      public override Unit Invoke(Unit unit) {
        SdlSimple.cls("shapes");
        return null;
      }
    }

    // Prints the event's case and fields, and a key's name.
    internal class PrintEvent : FastFunc<SdlSimple.sdlevent, Unit> {
      public override Unit Invoke(SdlSimple.sdlevent e) {
        // Drops the first character of the runtime type's name.
        string text = e.GetType().Name.Substring(1);
        // DeclaredOnly keeps only the fields declared by the event's own type, so inherited fields
        // are not printed.
        foreach (System.Reflection.FieldInfo field in e.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)) {
          text = text + " " + field.GetValue(e);
        }
        // Key events also get the key's name, so KeyDown with 32 adds "space".
        if (e.IsKeyDown()) {
          text = text + " " + SdlSimple.scancodeToKey(e.KeyDown1);
        } else if (e.IsKeyUp()) {
          text = text + " " + SdlSimple.scancodeToKey(e.KeyUp1);
        }
        SdlSimple.println<string>(text);
        return null;
      }
    }
}

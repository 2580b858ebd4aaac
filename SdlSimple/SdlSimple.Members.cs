/*
 * Part of the SdlSimple class. Its static constructor sets SdlSetup's first state to IntPtr.Zero.
 * setPalette copies 256 packed red, green and blue byte triples from getPalette into SDL colours
 * for the screen. Unload360Handler frees the images of a pointers-and-flags pair of the kind
 * store360 returns.
 */
using System;
using Microsoft.FSharp.Core;

public static partial class SdlSimple {
    // As an F# module's values are set up on its first use: SdlSetup holds the first state.
    static SdlSimple() {
      App.SdlInterop.SdlSetup._init = IntPtr.Zero;
    }

    public static int setPalette(string filename) {
      Tao.Sdl.Sdl.SDL_Color[] colours = Microsoft.FSharp.Collections.ArrayModule.init<Tao.Sdl.Sdl.SDL_Color>(256, new SdlSimple.DefaultColorFunc());
      IntPtr palette = SdlSimple.getPalette(filename);
      for (int i = 0; i < 256; i++) {
        // Entry i's red, green and blue are bytes 3i, 3i+1 and 3i+2, so entry 2 reads bytes 6 to 8
        // and the block needs 768 bytes.
        colours[i].r = System.Runtime.InteropServices.Marshal.ReadByte(palette, 3 * i);
        colours[i].g = System.Runtime.InteropServices.Marshal.ReadByte(palette, 3 * i + 1);
        colours[i].b = System.Runtime.InteropServices.Marshal.ReadByte(palette, 3 * i + 2);
      }
      // All 256 entries are set from index 0, and SDL_SetColors' result is returned as it is.
      return Tao.Sdl.Sdl.SDL_SetColors(SdlSimple.sdlScreen, colours, 0, 256);
    }

    internal partial class EventMatchHandler {
      public EventMatchHandler(SdlSimple.EventMonad @this, FastFunc<Unit,Unit> f) {
        this.@this = @this;
        this.f = f;
      }
    }

    internal partial class Unload360Handler {
      public override Unit Invoke(Microsoft.FSharp.Core.Tuple<IntPtr[],bool[]> image) {
        IntPtr[] pointers = image.Item1;
        bool[] made = image.Item2;
        for (int angle = 0; angle < 360; angle++) {
          // Only angles flagged as made are freed; pointers at other angles are not touched.
          if (made[angle]) {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(pointers[angle]);
          }
        }
        return null;
      }
    }
}

using System;
using Microsoft.FSharp.Core;

public static partial class SdlSimple {
    // As an F# module's values are set up on its first use: SdlSetup holds the first state.
    static SdlSimple() {
      App.SdlInterop.SdlSetup._init = IntPtr.Zero;
    }

    public static int setPalette(string filename) {
      Tao.Sdl.Sdl.SDL_Color[] res1 = Microsoft.FSharp.Collections.ArrayModule.init<Tao.Sdl.Sdl.SDL_Color>(256, new SdlSimple.DefaultColorFunc());
      IntPtr res2 = SdlSimple.getPalette(filename);
      for (int i = 0; i < 256; i++) {
        res1[i].r = System.Runtime.InteropServices.Marshal.ReadByte(res2, 3 * i);
        res1[i].g = System.Runtime.InteropServices.Marshal.ReadByte(res2, 3 * i + 1);
        res1[i].b = System.Runtime.InteropServices.Marshal.ReadByte(res2, 3 * i + 2);
      }
      return Tao.Sdl.Sdl.SDL_SetColors(SdlSimple.sdlScreen, res1, 0, 256);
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
          if (made[angle]) {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(pointers[angle]);
          }
        }
        return null;
      }
    }
}

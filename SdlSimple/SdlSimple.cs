/*
 * Wraps SDL and a native drawing library behind a small F#-style module. A setup call records the
 * window size and depth, installs fresh input and draw events, and starts an async loop in the
 * background. That loop starts SDL, opens the window and any joysticks, and then runs frames. In
 * each frame it turns every pending SDL event into an sdlevent, zeroes the pixel buffer, runs each
 * registered draw action in list order and flips the screen, until a key up with symbol 27 leads
 * to shutdown. Callers add draw actions through the draw and drawn builders, remove them by name
 * with cls, and react to input through onevent. Static fields carry the shared state between the
 * calling thread and the loop thread: the draw list, surface pointers, dimensions, fire functions
 * and stored images.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class SdlSimple {
    /// <summary>
    /// Every block returned by store is appended here so unloadPcx can free it at shutdown;
    /// SdlSetup's static constructor starts it as the empty list.
    /// </summary>
    internal static Microsoft.FSharp.Collections.List<IntPtr> storedPcxListValue;
    /// <summary>
    /// One (images, flags) pair per store360 call, wrapping the same arrays the caller got back, so
    /// rotations cached later by display360 are also reached at unload.
    /// </summary>
    internal static Microsoft.FSharp.Collections.List<Microsoft.FSharp.Core.Tuple<IntPtr[],bool[]>> stored360PcxListValue;
    /// <summary>
    /// Ordered (name, action) pairs that the render loop runs every frame, oldest first. Draw
    /// messages add to it and UnDraw or Erase messages remove by name, always by assigning a new
    /// immutable list rather than changing the old one.
    /// </summary>
    internal static Microsoft.FSharp.Collections.List<Microsoft.FSharp.Core.Tuple<string,FastFunc<Unit,Unit>>> drawEventListValue;
    /// <summary>
    /// Window height in pixels, copied in by SdlSimpleSetup and read by the startup routine, the
    /// zero arrays' sizing and the buffer-clearing step.
    /// </summary>
    internal static int heightValue;
    /// <summary>
    /// Window width in pixels; multiplied by the height it gives the pixel count used to size and
    /// clear the buffer.
    /// </summary>
    internal static int widthValue;
    /// <summary>
    /// Bits per pixel. Once SdlSimpleSetup has run it is one of 8, 16, 24 or 32, and it decides the
    /// clear routine and whether a palette is loaded.
    /// </summary>
    internal static int depthValue;
    /// <summary>
    /// When true, the startup routine passes the first of its two video-mode flag values to
    /// SDL_SetVideoMode instead of the second.
    /// </summary>
    internal static bool fullScreenValue;
    /// <summary>
    /// Fire side of the input event. It starts as a no-op, so nothing fired before setup reaches a
    /// handler, and SdlSimpleSetup replaces it with a real fire function.
    /// </summary>
    internal static FastFunc<SdlSimple.sdlevent,Unit> fireFunc;
    /// <summary>
    /// Fire side of the draw event. Until SdlSimpleSetup swaps it, Draw and UnDraw messages are
    /// dropped, so draw blocks run earlier never enter the list.
    /// </summary>
    internal static FastFunc<SdlSimple.sdldraw,Unit> drawFireFunc;
    /// <summary>
    /// Surface pointer returned by SDL_SetVideoMode and used for lock, unlock and flip every frame;
    /// it is zero until the startup routine runs.
    /// </summary>
    internal static IntPtr screenPtr;
    /// <summary>
    /// Pixel memory of that surface, taken from its pixels field and also handed to the native
    /// library through setScreen.
    /// </summary>
    internal static IntPtr bufferPtr;
    /// <summary>
    /// Subscribable side of the input event that onevent handlers attach to. SdlSimpleSetup
    /// replaces it, so handlers added before that call stay on the earlier event, which the
    /// dispatch step does not fire.
    /// </summary>
    internal static IEvent<Handler<SdlSimple.sdlevent>,SdlSimple.sdlevent> eventsSource;
    /// <summary>
    /// Stopwatch time in milliseconds after which showfps next publishes a frame count; each
    /// publish moves it one second past the current elapsed time.
    /// </summary>
    internal static long millisecondsValue;
    /// <summary>
    /// Frames counted by showfps since its last publish.
    /// </summary>
    internal static int frameCount;
    /// <summary>
    /// Last published frame count, drawn on screen by showfps.
    /// </summary>
    internal static int fpsValue;
    /// <summary>
    /// Native entry points in libpcxf. The drawing calls take the colour as their last argument,
    /// while the managed wrappers below take it first and reorder before calling.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libpcxf", EntryPoint = "pixel")]
    public static extern void pixelC(int _arg1, int _arg2, int _arg3);
    /// <summary>
    /// Packs three channel bytes into the int colour value that the other native drawing calls
    /// accept; the colour wrapper narrows its ints to bytes before calling this.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libpcxf", EntryPoint = "colour")]
    public static extern int colourC(byte _arg1, byte _arg2, byte _arg3);
    /// <summary>
    /// Called once from the startup routine with the surface pixels, width, height and depth, so
    /// that later native drawing calls target that buffer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libpcxf", EntryPoint = "setScreen")]
    public static extern void setScreen(System.IntPtr _arg1, int _arg2, int _arg3, int _arg4);
    /// <summary>
    /// Called once during startup after setScreen; the shutdown step releases the fonts through
    /// unloadFonts.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libpcxf", EntryPoint = "loadFonts")]
    public static extern void loadFonts();
    [System.Runtime.InteropServices.DllImport("libpcxf", EntryPoint = "unloadFonts")]
    public static extern void unloadFonts();
    /// <summary>
    /// Native text output of an int at (x, y) in the given colour; write sends boxed ints here.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libpcxf", EntryPoint = "writeInt")]
    public static extern void writeInt(int _arg1, int _arg2, int _arg3, int _arg4);
    /// <summary>
    /// Native text output of a string; write sends string data here.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libpcxf", EntryPoint = "writeString")]
    public static extern void writeString(int _arg1, int _arg2, string _arg3, int _arg4);
    /// <summary>
    /// Native text output of a double; write sends boxed doubles here.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libpcxf", EntryPoint = "writeDouble")]
    public static extern void writeDouble(int _arg1, int _arg2, double _arg3, int _arg4);
    /// <summary>
    /// Native line from (x1, y1) to (x2, y2) with the colour last; the line wrapper below reorders
    /// its arguments for this call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libpcxf", EntryPoint = "line")]
    public static extern void lineC(int _arg1, int _arg2, int _arg3, int _arg4, int _arg5);
    [System.Runtime.InteropServices.DllImport("libpcxf", EntryPoint = "rectangle")]
    public static extern void rectangleC(int _arg1, int _arg2, int _arg3, int _arg4, int _arg5);
    [System.Runtime.InteropServices.DllImport("libpcxf", EntryPoint = "getPalette")]
    public static extern System.IntPtr getPalette(string _arg1);
    /// <summary>
    /// Reads an image file into the 16-byte unmanaged block the caller passes; store and store360
    /// allocate that block just before calling.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libpcxf", EntryPoint = "pcxStore32")]
    public static extern void pcxStore32(string _arg1, System.IntPtr _arg2);
    /// <summary>
    /// Draws a stored image at (x, y); both display and display360 pass 0 as the last argument.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libpcxf", EntryPoint = "pcxDisplay32")]
    public static extern void pcxDisplay32(int _arg1, int _arg2, System.IntPtr _arg3, int _arg4);
    /// <summary>
    /// Receives the source image, an angle and a fresh block, and fills the block with what
    /// display360 then shows for that angle.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libpcxf", EntryPoint = "pcxRestore32")]
    public static extern void pcxRestore32(System.IntPtr _arg1, int _arg2, System.IntPtr _arg3);
    /// <summary>
    /// Prints any value through F#'s generic formatter, then a newline through printf; the shutdown
    /// step uses it to print "done.".
    /// </summary>
    public static void println<T>(T x) {
        Microsoft.FSharp.Core.Pervasives.print_any<T>(x);
        Microsoft.FSharp.Core.Pervasives.printf<Unit>(new Microsoft.FSharp.Text.Format<Unit, System.IO.TextWriter, Unit, Unit, Unit>("\n"));
    }

    /// <summary>
    /// Property view over storedPcxListValue, so store and unloadPcx read and write the same field.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static Microsoft.FSharp.Collections.List<IntPtr> storedpcxs { get { return SdlSimple.storedPcxListValue; } set { SdlSimple.storedPcxListValue = value; } }
    
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static Microsoft.FSharp.Collections.List<Microsoft.FSharp.Core.Tuple<IntPtr[],bool[]>> stored360pcxs { get { return SdlSimple.stored360PcxListValue; } set { SdlSimple.stored360PcxListValue = value; } }
    
    /// <summary>
    /// Allocates 16 bytes of unmanaged memory, has pcxStore32 load the file into it, records the
    /// pointer and returns it. Callers must not free the pointer themselves, because unloadPcx
    /// frees every recorded pointer at shutdown.
    /// </summary>
    public static IntPtr store(string filename) {
      IntPtr pcxspace = Marshal.AllocHGlobal(16);
      SdlSimple.pcxStore32(filename, pcxspace);
      // Appends by concatenating a one-element list, which keeps images in load order; each append
      // copies the list built so far.
      SdlSimple.storedpcxs = Operators.op_Append<IntPtr>(SdlSimple.storedpcxs, new Microsoft.FSharp.Collections.List<IntPtr>._Cons(pcxspace, Microsoft.FSharp.Collections.List<IntPtr>.uniq_Empty));
      return pcxspace;
    }
    
    /// <summary>
    /// Reorders the arguments to (x, y, image) for the native call; the image pointer must come
    /// from store or store360.
    /// </summary>
    public static void display(IntPtr pcxspace, int x, int y) {
      SdlSimple.pcxDisplay32(x, y, pcxspace, 0);
    }
    
    /// <summary>
    /// Frees each pointer recorded by store, in load order, through FreePointerHandler.
    /// </summary>
    internal static void unloadPcx() {
      Microsoft.FSharp.Collections.ListModule.iter<IntPtr>(new SdlSimple.FreePointerHandler(), SdlSimple.storedpcxs);
    }
    
    /// <summary>
    /// Builds a 360-slot cache for one image. Slot 0 holds the loaded picture, and every other slot
    /// stays a zero pointer with a false flag until display360 fills it.
    /// </summary>
    public static Microsoft.FSharp.Core.Tuple<IntPtr[],bool[]> store360(string filename) {
      IntPtr[] arr = Microsoft.FSharp.Collections.ArrayModule.init<IntPtr>(360, new SdlSimple.ZeroPointerFunc());
      bool[] hasarr = Microsoft.FSharp.Collections.ArrayModule.init<bool>(360, new SdlSimple.FalseFunc());
      IntPtr pcxspace = System.Runtime.InteropServices.Marshal.AllocHGlobal(16);
      SdlSimple.pcxStore32(filename, pcxspace);
      // Only angle 0 is loaded from the file; every other angle is derived later from this slot.
      arr[0] = pcxspace;
      hasarr[0] = true;
      // The pair recorded for unload wraps the same two arrays as the pair that is returned, so
      // slots filled through the returned arrays are also visible to unload360Pcx.
      SdlSimple.stored360pcxs = Operators.op_Append<Microsoft.FSharp.Core.Tuple<IntPtr[],bool[]>>(SdlSimple.stored360pcxs, new Microsoft.FSharp.Collections.List<Microsoft.FSharp.Core.Tuple<IntPtr[],bool[]>>._Cons(new Microsoft.FSharp.Core.Tuple<IntPtr[],bool[]>(arr, hasarr), Microsoft.FSharp.Collections.List<Microsoft.FSharp.Core.Tuple<IntPtr[],bool[]>>.uniq_Empty));
      return new Microsoft.FSharp.Core.Tuple<IntPtr[],bool[]>(arr, hasarr);
    }
    
    /// <summary>
    /// Reduces the angle to 0..359, builds and caches the rotated copy the first time that angle is
    /// requested, and then draws the cached image at (x, y).
    /// </summary>
    public static void display360(IntPtr[] arr, bool[] hasarr, int angle, int x, int y) {
      // Worked values: 370 gives 10; -90 % 360 is -90, plus 360 gives 270; -360 % 360 is 0, plus
      // 360 gives 360, and the outer % 360 turns that into 0.
      int degrees = ((angle >= 0) ? angle : (360 + angle % 360)) % 360;
      // Each angle costs one allocation and one native call the first time it is used, and reuses
      // the stored pointer after that; angle 0 never enters this branch because store360 already
      // marked it.
      if (!hasarr[degrees]) {
        IntPtr turned = System.Runtime.InteropServices.Marshal.AllocHGlobal(16);
        // The rotated copy is always derived from slot 0, never from another cached angle.
        SdlSimple.pcxRestore32(arr[0], degrees, turned);
        arr[degrees] = turned;
        hasarr[degrees] = true;
      }
      SdlSimple.pcxDisplay32(x, y, arr[degrees], 0);
    }
    
    /// <summary>
    /// At shutdown, hands each pair recorded by store360 to a Unload360Handler.
    /// </summary>
    internal static void unload360Pcx() {
      Microsoft.FSharp.Collections.ListModule.iter<Microsoft.FSharp.Core.Tuple<IntPtr[],bool[]>>(new SdlSimple.Unload360Handler(), SdlSimple.stored360pcxs);
    }

    /// <summary>
    /// Public view of the draw list; the render loop reads it once at the start of each frame's
    /// drawing step.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static Microsoft.FSharp.Collections.List<Microsoft.FSharp.Core.Tuple<string,FastFunc<Unit,Unit>>> drawevents { get { return SdlSimple.drawEventListValue; } set { SdlSimple.drawEventListValue = value; } }
    
    /// <summary>
    /// Property wrappers over the dimension and mode fields, which SdlSimpleSetup writes and the
    /// loop thread reads.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static int sdlHeight { get { return SdlSimple.heightValue; } set { SdlSimple.heightValue = value; } }
    
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static int sdlWidth { get { return SdlSimple.widthValue; } set { SdlSimple.widthValue = value; } }
    
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static int sdlDepth { get { return SdlSimple.depthValue; } set { SdlSimple.depthValue = value; } }
    
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static bool sdlFullScreen { get { return SdlSimple.fullScreenValue; } set { SdlSimple.fullScreenValue = value; } }
    
    /// <summary>
    /// The dispatch step reads this afresh for each event, so the fire function installed by the
    /// latest SdlSimpleSetup call is the one that runs.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static FastFunc<SdlSimple.sdlevent,Unit> sdlFire { get { return SdlSimple.fireFunc; } set { SdlSimple.fireFunc = value; } }
    
    /// <summary>
    /// Public, so callers can send sdldraw messages directly; DrawMonad.Delay and cls also go
    /// through it.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static FastFunc<SdlSimple.sdldraw,Unit> drawfire { get { return SdlSimple.drawFireFunc; } set { SdlSimple.drawFireFunc = value; } }
    
    /// <summary>
    /// Surface pointer that the lock, unlock and flip steps pass to SDL each frame.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static IntPtr sdlScreen { get { return SdlSimple.screenPtr; } set { SdlSimple.screenPtr = value; } }
    
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static IntPtr sdlBuffer { get { return SdlSimple.bufferPtr; } set { SdlSimple.bufferPtr = value; } }
    
    /// <summary>
    /// Returns SdlSetup's event pair; reading it runs SdlSetup's static constructor first if it has
    /// not run yet, and that constructor takes Item2 to seed eventsSource.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static Microsoft.FSharp.Core.Tuple<FastFunc<SdlSimple.sdlevent,Unit>,IEvent<Handler<SdlSimple.sdlevent>,SdlSimple.sdlevent>> EventChannel { get { return App.SdlInterop.SdlSetup.SdlEventSource; } }
    
    /// <summary>
    /// The event that EventMonad.Delay subscribes to; its value changes when SdlSimpleSetup runs,
    /// so subscriptions should come after that call.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static IEvent<Handler<SdlSimple.sdlevent>,SdlSimple.sdlevent> events { get { return SdlSimple.eventsSource; } set { SdlSimple.eventsSource = value; } }
    
    /// <summary>
    /// Each channel is cast to byte, which keeps only the low 8 bits: 255 stays 255, 256 becomes 0,
    /// 300 becomes 44, and -1 becomes 255 in the default unchecked context.
    /// </summary>
    public static int colour(int r, int g, int b) {
      return SdlSimple.colourC((byte)(r), (byte)(g), (byte)(b));
    }
    
    /// <summary>
    /// Callers give the colour first; the native pixel call takes it last.
    /// </summary>
    public static void pixel(int c, int x, int y) {
      SdlSimple.pixelC(x, y, c);
    }
    
    /// <summary>
    /// Returns the end point (x2, y2), so a caller can start the next segment where this one ended.
    /// </summary>
    public static Microsoft.FSharp.Core.Tuple<int,int> line(int c, int x1, int y1, int x2, int y2) {
      SdlSimple.lineC(x1, y1, x2, y2, c);
      return new Microsoft.FSharp.Core.Tuple<int,int>(x2, y2);
    }
    
    public static void rectangle(int c, int x1, int y1, int x2, int y2) {
      SdlSimple.rectangleC(x1, y1, x2, y2, c);
    }
    
    /// <summary>
    /// Chooses the native writer by the runtime type of data: string first, then boxed int, then
    /// boxed double. Anything else, null included, reaches failwith and throws.
    /// </summary>
    public static void write(int c, object data, int x, int y) {
      string text = data as string;
      if (text != null) {
        SdlSimple.writeString(x, y, text, c);
      } else {
        // Only an exact boxed int matches here; a boxed long, short or float is not int and also
        // ends in the exception.
        if (data is int) {
          SdlSimple.writeInt(x, y, (int)(data), c);
        } else {
          if (!(data is double)) {
            Microsoft.FSharp.Core.Operators.failwith<Unit>("data type not supported.");
          } else {
            SdlSimple.writeDouble(x, y, (double)(data), c);
          }
        }
      }
    }
    
    /// <summary>
    /// Writes in the colour colourC packs from 255, 255, 255. T is boxed to object, so only string,
    /// int and double values get through write.
    /// </summary>
    public static void writey<T>(T data, int x, int y) {
      SdlSimple.write(SdlSimple.colourC(255, 255, 255), data, x, y);
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static System.Diagnostics.Stopwatch timer { get { return App.SdlInterop.SdlSetup.FrameTimer; } }
    
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static long milliseconds { get { return SdlSimple.millisecondsValue; } set { SdlSimple.millisecondsValue = value; } }
    
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static int frames { get { return SdlSimple.frameCount; } set { SdlSimple.frameCount = value; } }
    
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static int fps { get { return SdlSimple.fpsValue; } set { SdlSimple.fpsValue = value; } }
    
    /// <summary>
    /// Runs as a draw action each frame, so frames counts frames. Once the stopwatch passes the
    /// mark it publishes the count and moves the mark one second ahead. Example: mark 1000, elapsed
    /// 1001 and 59 frames counted before this call gives fps 60, mark 2001 and frames 0. It then
    /// draws the number at (10, 0) and the label at (40, 0).
    /// </summary>
    internal static void showfps() {
      SdlSimple.frames = SdlSimple.frames + 1;
      // The test is strictly greater, so with the starting mark of 0 a frame at elapsed 0 is only
      // counted, and the first publish waits until at least one millisecond has passed.
      if (SdlSimple.timer.ElapsedMilliseconds > SdlSimple.milliseconds) {
        SdlSimple.fps = SdlSimple.frames;
        SdlSimple.milliseconds = SdlSimple.timer.ElapsedMilliseconds + 1000L;
        SdlSimple.frames = 0;
      } else {
      }
      SdlSimple.writey<int>(SdlSimple.fps, 10, 0);
      SdlSimple.writey<string>("fps", 40, 0);
    }
    
    /// <summary>
    /// Returns SDL's name for a key value, such as the int carried by a KeyDown or KeyUp event.
    /// </summary>
    public static string scancodeToKey(int sc) {
      return Tao.Sdl.Sdl.SDL_GetKeyName(sc);
    }

    /// <summary>
    /// Shared builder named "draw"; cls with a non-string argument falls back to that same name, so
    /// it removes every block run through this builder.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static SdlSimple.DrawMonad draw { get { return App.SdlInterop.SdlSetup.DrawContext; } }
    
    /// <summary>
    /// Builder with its own name, so its blocks can be removed with cls(name) without touching
    /// other groups.
    /// </summary>
    public static SdlSimple.DrawMonad drawn(string name) {
      return new SdlSimple.DrawMonad(name);
    }
    
    /// <summary>
    /// Builder whose block runs each time an input event equal to e is fired.
    /// </summary>
    public static SdlSimple.EventMonad onevent(SdlSimple.sdlevent e) {
      return new SdlSimple.EventMonad(e);
    }
    
    /// <summary>
    /// A string argument removes every draw entry registered under that name; any other argument,
    /// null included, removes the "draw" group.
    /// </summary>
    public static void cls(object str) {
      string name = str as string;
      if (name != null) {
        SdlSimple.drawfire.Invoke(new SdlSimple.sdldraw._UnDraw(name));
      } else {
        SdlSimple.drawfire.Invoke(new SdlSimple.sdldraw._UnDraw("draw"));
      }
    }

    /// <summary>
    /// Startup async built once in SdlSetup's static constructor; nothing in it runs until
    /// SdlSimpleSetup spawns it.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static Async<Unit> sdlloop { get { return App.SdlInterop.SdlSetup.StartupAsync; } }
    
    /// <summary>
    /// Has to run before draw or onevent blocks are used, because until then draw messages go to a
    /// no-op and onevent attaches to an event the loop never fires. It records the mode, installs
    /// new input and draw events, queues the fps overlay and starts the SDL loop.
    /// </summary>
    public static void SdlSimpleSetup(int width, int height, int depth, bool fs) {
      int chosenDepth;
      SdlSimple.sdlWidth = width;
      SdlSimple.sdlHeight = height;
      try {
        // Only these four depths are accepted. ListModule.find throws when none equals the
        // request, and the catch turns that into 32, so 15 becomes 32 while 16 stays 16.
        Microsoft.FSharp.Collections.List<int> depths = new Microsoft.FSharp.Collections.List<int>._Cons(8, new Microsoft.FSharp.Collections.List<int>._Cons(16, new Microsoft.FSharp.Collections.List<int>._Cons(24, new Microsoft.FSharp.Collections.List<int>._Cons(32, Microsoft.FSharp.Collections.List<int>.uniq_Empty))));
        chosenDepth = Microsoft.FSharp.Collections.ListModule.find<int>(new SdlSimple.DepthMatcher(depth), depths);
      } catch (System.Exception) {
        chosenDepth = 32;
      }
      SdlSimple.sdlDepth = chosenDepth;
      SdlSimple.sdlFullScreen = fs;
      // Each call creates a new input event pair; its fire function goes to sdlFire for the
      // dispatch step, and its event becomes the events property.
      Microsoft.FSharp.Core.Tuple<FastFunc<SdlSimple.sdlevent,Unit>,IEvent<Handler<SdlSimple.sdlevent>,SdlSimple.sdlevent>> inputEvent = Microsoft.FSharp.Control.EventModule.create<SdlSimple.sdlevent>();
      SdlSimple.sdlFire = inputEvent.Item1;
      SdlSimple.events = inputEvent.Item2;
      // DrawEventHandler, the only subscriber attached here, keeps the draw list; it runs on
      // whichever thread fires the draw event.
      Microsoft.FSharp.Core.Tuple<FastFunc<SdlSimple.sdldraw,Unit>,IEvent<Handler<SdlSimple.sdldraw>,SdlSimple.sdldraw>> drawEvent = Microsoft.FSharp.Control.EventModule.create<SdlSimple.sdldraw>();
      SdlSimple.drawfire = drawEvent.Item1;
      Microsoft.FSharp.Control.EventModule.listen<SdlSimple.sdldraw, Handler<SdlSimple.sdldraw>>(new SdlSimple.DrawEventHandler(), drawEvent.Item2);
      // Queued before the loop starts, so the fps overlay is the first list entry, is drawn first
      // each frame and can be painted over by later entries.
      SdlSimple.drawfire.Invoke(new SdlSimple.sdldraw._Draw("fps", new SdlSimple.ShowFpsAction()));
      // Spawn returns without waiting for the loop; the Sleep then blocks the caller for 500 ms
      // while startup proceeds on the other thread, and nothing else here signals that the window
      // exists.
      Microsoft.FSharp.Control.Async.Spawn(SdlSimple.sdlloop);
      System.Threading.Thread.Sleep(500);
    }

    /// <summary>
    /// Draw action that calls showfps once per frame.
    /// </summary>
    [System.Serializable]
    internal class ShowFpsAction : FastFunc<Unit, Unit> {
      public ShowFpsAction() {
      }
      public override Unit Invoke(Unit unit) {
        SdlSimple.showfps();
        return null;
      }
    }

    /// <summary>
    /// Keeps the draw list. Draw appends (name, action) at the end; UnDraw and Erase both filter
    /// out every entry with that name.
    /// </summary>
    [System.Serializable]
    internal class DrawEventHandler : FastFunc<SdlSimple.sdldraw,Unit> {
      public DrawEventHandler() {
      }
      public override Unit Invoke(SdlSimple.sdldraw e) {
        string name;
        if (e is SdlSimple.sdldraw._UnDraw) {
          name = ((SdlSimple.sdldraw._UnDraw)(e))._UnDraw1;
        } else if (e is SdlSimple.sdldraw._Erase) {
          name = ((SdlSimple.sdldraw._Erase)(e))._Erase1;
        } else {
          // Names may repeat: each Draw adds another entry, and a later UnDraw of that name
          // removes all of them.
          string drawName = ((SdlSimple.sdldraw._Draw)(e))._Draw1;
          FastFunc<Unit,Unit> drawAction = ((SdlSimple.sdldraw._Draw)(e))._Draw2;
          // Builds a new list instead of changing the old one, so a frame already iterating the
          // old list goes on over it undisturbed.
          SdlSimple.drawevents = Operators.op_Append<Microsoft.FSharp.Core.Tuple<string,FastFunc<Unit,Unit>>>(SdlSimple.drawevents, new Microsoft.FSharp.Collections.List<Microsoft.FSharp.Core.Tuple<string,FastFunc<Unit,Unit>>>._Cons(new Microsoft.FSharp.Core.Tuple<string,FastFunc<Unit,Unit>>(drawName, drawAction), Microsoft.FSharp.Collections.List<Microsoft.FSharp.Core.Tuple<string,FastFunc<Unit,Unit>>>.uniq_Empty));
          return null;
        }
        // Example: entries ("fps", a), ("draw", b), ("draw", c) filtered with "draw" leave only
        // ("fps", a); an unknown name leaves every entry in place.
        SdlSimple.drawevents = Microsoft.FSharp.Collections.ListModule.filter<Microsoft.FSharp.Core.Tuple<string,FastFunc<Unit,Unit>>>(new SdlSimple.DrawEventNameFilter(name), SdlSimple.drawevents);
        return null;
      }
    }

    /// <summary>
    /// Filter predicate for the draw list: keeps the entries whose name is not ordinally equal to
    /// the stored name.
    /// </summary>
    [System.Serializable]
    internal class DrawEventNameFilter : FastFunc<Microsoft.FSharp.Core.Tuple<string,FastFunc<Unit,Unit>>, bool> {
      public string name;
      public DrawEventNameFilter(string name) {
        this.name = name;
      }
      public override bool Invoke(Microsoft.FSharp.Core.Tuple<string,FastFunc<Unit,Unit>> entry) {
        return !string.Equals(entry.Item1, this.name);
      }
    }

    /// <summary>
    /// Predicate that find applies to SdlSimpleSetup's list of accepted depths.
    /// </summary>
    [System.Serializable]
    internal class DepthMatcher : FastFunc<int, bool> {
      public int depth;
      public DepthMatcher(int depth) {
        this.depth = depth;
      }
      public override bool Invoke(int y) {
        return (this.depth == y);
      }
    }

    /// <summary>
    /// Body of the startup async. It starts SDL, opens the window, records the surface and its
    /// pixels, configures the native library and loads fonts, then chains the palette step and the
    /// joystick setup.
    /// </summary>
    [System.Serializable]
    internal class SdlStartup : FastFunc<Unit, Async<Unit>> {
      public AsyncBuilder _builder1;
      public SdlStartup(AsyncBuilder _builder1) {
        this._builder1 = _builder1;
      }
      public override Async<Unit> Invoke(Unit unit) {
        IntPtr screen;
        // SDL_Init takes a set of subsystem flags and has to come before SDL_SetVideoMode.
        Tao.Sdl.Sdl.SDL_Init(544);
        // The two branches differ only in the flag value passed; width, height and depth come from
        // SdlSimpleSetup.
        if (SdlSimple.sdlFullScreen == true) {
          screen = Tao.Sdl.Sdl.SDL_SetVideoMode(SdlSimple.sdlWidth, SdlSimple.sdlHeight, SdlSimple.sdlDepth, -536870912);
        } else {
          screen = Tao.Sdl.Sdl.SDL_SetVideoMode(SdlSimple.sdlWidth, SdlSimple.sdlHeight, SdlSimple.sdlDepth, 1610612736);
        }
        // Copies the SDL_Surface struct out of unmanaged memory to read its pixels pointer; the
        // frame steps use that pointer, not this copy.
        Tao.Sdl.Sdl.SDL_Surface surface = (Tao.Sdl.Sdl.SDL_Surface)(System.Runtime.InteropServices.Marshal.PtrToStructure(screen, typeof(Tao.Sdl.Sdl.SDL_Surface)));
        IntPtr pixels = surface.pixels;
        SdlSimple.sdlBuffer = pixels;
        SdlSimple.sdlScreen = screen;
        // Gives the native library the same pixel pointer and size, so its drawing lands in the
        // buffer that the frame loop clears and flips.
        SdlSimple.setScreen(pixels, SdlSimple.sdlWidth, SdlSimple.sdlHeight, SdlSimple.sdlDepth);
        SdlSimple.loadFonts();
        Async<Unit> paletteStep;
        // Palette loading happens only at depth 8 and is wrapped in TryWith with
        // IgnoreErrorHandler, so a missing palette file or a failure in setPalette does not stop
        // startup.
        if (SdlSimple.sdlDepth == 8) {
          paletteStep = _builder1.TryWith<Unit>(_builder1.Delay<Unit>(new SdlSimple.LoadPaletteStep(_builder1)), new SdlSimple.IgnoreErrorHandler(_builder1));
        } else {
          paletteStep = _builder1.Zero();
        }
        // Combine runs the palette step first and then the delayed joystick step, which leads on
        // into the render loop.
        return _builder1.Combine<Unit>(paletteStep, _builder1.Delay<Unit>(new SdlSimple.JoystickSetup(_builder1, pixels)));
      }
    }

    /// <summary>
    /// Turns on joystick event delivery, opens each joystick index in turn and then continues into
    /// the render loop setup with the pixel pointer.
    /// </summary>
    [System.Serializable]
    internal class JoystickSetup : FastFunc<Unit, Async<Unit>> {
      public AsyncBuilder _builder1;
      public IntPtr buffer;
      public JoystickSetup(AsyncBuilder _builder1, IntPtr buffer) {
        this._builder1 = _builder1;
        this.buffer = buffer;
      }
      public override Async<Unit> Invoke(Unit unit) {
        Tao.Sdl.Sdl.SDL_JoystickEventState(1);
        // The range runs from 0 to SDL_NumJoysticks() - 1; with no joysticks attached that is
        // 0..-1, which is empty, and with two it opens 0 and 1.
        return _builder1.Combine<Unit>(_builder1.For<int>(Microsoft.FSharp.Collections.Seq.to_list<int>(Microsoft.FSharp.Core.Operators.OptimizedRanges.RangeInt32(0, 1, Tao.Sdl.Sdl.SDL_NumJoysticks() - 1)), new SdlSimple.OpenJoystickStep(_builder1)), _builder1.Delay<Unit>(new SdlSimple.RenderLoopSetup(_builder1, this.buffer)));
      }
    }

    /// <summary>
    /// Prepares the loop state and builds the main loop: while running is 1, pump events and render
    /// a frame; once running changes, run the shutdown step.
    /// </summary>
    [System.Serializable]
    internal class RenderLoopSetup : FastFunc<Unit, Async<Unit>> {
      public AsyncBuilder _builder1;
      public IntPtr buffer;
      public RenderLoopSetup(AsyncBuilder _builder1, IntPtr buffer) {
        this._builder1 = _builder1;
        this.buffer = buffer;
      }
      public override Async<Unit> Invoke(Unit unit) {
        // Zero sources for clearing the buffer, each holding width * height elements, of which
        // only the one matching the depth is used; at 640 x 480 each holds 307,200 elements.
        byte[] empty8 = Microsoft.FSharp.Collections.ArrayModule.create<byte>(SdlSimple.sdlWidth * SdlSimple.sdlHeight, 0);
        short[] empty16 = Microsoft.FSharp.Collections.ArrayModule.create<short>(SdlSimple.sdlWidth * SdlSimple.sdlHeight, 0);
        int[] empty32 = Microsoft.FSharp.Collections.ArrayModule.create<int>(SdlSimple.sdlWidth * SdlSimple.sdlHeight, 0);
        // Cells shared between steps: the poll step writes the current SDL event into event and
        // the dispatch step reads it, while a key up with symbol 27 sets running to 0.
        Ref<Tao.Sdl.Sdl.SDL_Event> @event = Microsoft.FSharp.Core.Operators.@ref<Tao.Sdl.Sdl.SDL_Event>(new Tao.Sdl.Sdl.SDL_Event());
        Ref<int> running = Microsoft.FSharp.Core.Operators.@ref<int>(1);
        // Starts the stopwatch that showfps measures against.
        SdlSimple.timer.Start();
        return _builder1.Combine<Unit>(_builder1.While(new SdlSimple.IsRunningPredicate(running), _builder1.Delay<Unit>(new SdlSimple.EventPumpStep(_builder1, this.buffer, empty8, empty16, empty32, @event, running))), _builder1.Delay<Unit>(new SdlSimple.ShutdownStep(_builder1)));
      }
    }

    /// <summary>
    /// Runs once after the loop ends: prints "done.", stops the stopwatch, frees stored images and
    /// rotation caches, unloads fonts and calls SDL_Quit.
    /// </summary>
    [System.Serializable]
    internal class ShutdownStep : FastFunc<Unit, Async<Unit>> {
      public AsyncBuilder _builder1;
      public ShutdownStep(AsyncBuilder _builder1) {
        this._builder1 = _builder1;
      }
      public override Async<Unit> Invoke(Unit unit) {
        SdlSimple.println<string>("done.");
        SdlSimple.timer.Stop();
        SdlSimple.unloadPcx();
        SdlSimple.unload360Pcx();
        SdlSimple.unloadFonts();
        Tao.Sdl.Sdl.SDL_Quit();
        return _builder1.Zero();
      }
    }

    /// <summary>
    /// One frame: pass every pending SDL event through the dispatch step, then lock, clear, draw,
    /// unlock and flip.
    /// </summary>
    [System.Serializable]
    internal class EventPumpStep : FastFunc<Unit, Async<Unit>> {
      public AsyncBuilder _builder1;
      public IntPtr buffer;
      public byte[] empty8;
      public short[] empty16;
      public int[] empty32;
      public Ref<Tao.Sdl.Sdl.SDL_Event> @event;
      public Ref<int> running;
      public EventPumpStep(AsyncBuilder _builder1, IntPtr buffer, byte[] empty8, short[] empty16, int[] empty32, Ref<Tao.Sdl.Sdl.SDL_Event> @event, Ref<int> running) {
        this._builder1 = _builder1;
        this.buffer = buffer;
        this.empty8 = empty8;
        this.empty16 = empty16;
        this.empty32 = empty32;
        this.@event = @event;
        this.running = running;
      }
      public override Async<Unit> Invoke(Unit unit) {
        // The inner While polls until SDL reports no waiting event, so all input queued since the
        // last frame is handled before drawing starts.
        return _builder1.Combine<Unit>(_builder1.While(new SdlSimple.PollEventPredicate(this.@event), _builder1.Delay<Unit>(new SdlSimple.DispatchEventStep(_builder1, this.@event, this.running))), _builder1.Delay<Unit>(new SdlSimple.LockSurfaceStep(_builder1, this.buffer, this.empty8, this.empty16, this.empty32)));
      }
    }

    /// <summary>
    /// Locks the screen surface only when SDL_MUSTLOCK returns 1; the result of the lock call is
    /// discarded.
    /// </summary>
    [System.Serializable]
    internal class LockSurfaceStep : FastFunc<Unit, Async<Unit>> {
      public AsyncBuilder _builder1;
      public IntPtr buffer;
      public byte[] empty8;
      public short[] empty16;
      public int[] empty32;
      public LockSurfaceStep(AsyncBuilder _builder1, IntPtr buffer, byte[] empty8, short[] empty16, int[] empty32) {
        this._builder1 = _builder1;
        this.buffer = buffer;
        this.empty8 = empty8;
        this.empty16 = empty16;
        this.empty32 = empty32;
      }
      public override Async<Unit> Invoke(Unit unit) {
        Async<Unit> lockStep;
        if (Tao.Sdl.Sdl.SDL_MUSTLOCK(SdlSimple.sdlScreen) == 1) {
          Microsoft.FSharp.Core.Operators.ignore<int>(Tao.Sdl.Sdl.SDL_LockSurface(SdlSimple.sdlScreen));
          lockStep = _builder1.Zero();
        } else {
          lockStep = _builder1.Zero();
        }
        return _builder1.Combine<Unit>(lockStep, _builder1.Delay<Unit>(new SdlSimple.CopyBufferStep(_builder1, this.buffer, this.empty8, this.empty16, this.empty32)));
      }
    }

    /// <summary>
    /// Zeroes the pixel buffer before drawing, choosing the element type by depth so that the bytes
    /// written equal width * height * bytes per pixel.
    /// </summary>
    [System.Serializable]
    internal class CopyBufferStep : FastFunc<Unit, Async<Unit>> {
      public AsyncBuilder _builder1;
      public IntPtr buffer;
      public byte[] empty8;
      public short[] empty16;
      public int[] empty32;
      public CopyBufferStep(AsyncBuilder _builder1, IntPtr buffer, byte[] empty8, short[] empty16, int[] empty32) {
        this._builder1 = _builder1;
        this.buffer = buffer;
        this.empty8 = empty8;
        this.empty16 = empty16;
        this.empty32 = empty32;
      }
      public override Async<Unit> Invoke(Unit unit) {
        Async<Unit> clearStep;
        switch (SdlSimple.sdlDepth) {
          case 8:
            // Depth 8: one byte per pixel, so width * height bytes.
            System.Runtime.InteropServices.Marshal.Copy(this.empty8, 0, this.buffer, SdlSimple.sdlWidth * SdlSimple.sdlHeight);
            clearStep = _builder1.Zero();
            break;
          case 16:
            // Depth 16: width * height shorts, two bytes per pixel.
            System.Runtime.InteropServices.Marshal.Copy(this.empty16, 0, this.buffer, SdlSimple.sdlWidth * SdlSimple.sdlHeight);
            clearStep = _builder1.Zero();
            break;
          case 24:
            // Depth 24: three bytes per pixel counted in ints, so width * height * 3 / 4 ints; at
            // 640 x 480 that is 921,600 bytes, or 230,400 ints.
            System.Runtime.InteropServices.Marshal.Copy(this.empty32, 0, this.buffer, SdlSimple.sdlWidth * SdlSimple.sdlHeight * 3 / 4);
            clearStep = _builder1.Zero();
            break;
          case 32:
            // Depth 32: one int per pixel.
            System.Runtime.InteropServices.Marshal.Copy(this.empty32, 0, this.buffer, SdlSimple.sdlWidth * SdlSimple.sdlHeight);
            clearStep = _builder1.Zero();
            break;
          default:
            // SdlSimpleSetup stores only 8, 16, 24 or 32, so this branch is reached only if
            // sdlDepth is set some other way; failwith then throws.
            Microsoft.FSharp.Core.Operators.failwith<Unit>("not a valid bit depth.");
            clearStep = _builder1.Zero();
            break;
        }
        return _builder1.Combine<Unit>(clearStep, _builder1.Delay<Unit>(new SdlSimple.RunDrawEventsStep(_builder1)));
      }
    }

    /// <summary>
    /// Runs every draw action in list order, then moves on to unlock and flip.
    /// </summary>
    [System.Serializable]
    internal class RunDrawEventsStep : FastFunc<Unit, Async<Unit>> {
      public AsyncBuilder _builder1;
      public RunDrawEventsStep(AsyncBuilder _builder1) {
        this._builder1 = _builder1;
      }
      public override Async<Unit> Invoke(Unit unit) {
        // For receives the list value read at this moment; Draw or UnDraw messages handled in the
        // meantime build new lists that take effect from the next frame.
        return _builder1.Combine<Unit>(_builder1.For<Microsoft.FSharp.Core.Tuple<string,FastFunc<Unit,Unit>>>(SdlSimple.drawevents, new SdlSimple.InvokeDrawEventStep(_builder1)), _builder1.Delay<Unit>(new SdlSimple.UnlockSurfaceStep(_builder1)));
      }
    }

    [System.Serializable]
    internal class UnlockSurfaceStep : FastFunc<Unit, Async<Unit>> {
      public AsyncBuilder _builder1;
      public UnlockSurfaceStep(AsyncBuilder _builder1) {
        this._builder1 = _builder1;
      }
      /// <summary>
      /// Mirrors the lock step: unlocks only when SDL_MUSTLOCK returns 1, and discards the result.
      /// </summary>
      public override Async<Unit> Invoke(Unit unit) {
        Async<Unit> unlockStep;
        if (Tao.Sdl.Sdl.SDL_MUSTLOCK(SdlSimple.sdlScreen) == 1) {
          Microsoft.FSharp.Core.Operators.ignore<int>(Tao.Sdl.Sdl.SDL_UnlockSurface(SdlSimple.sdlScreen));
          unlockStep = _builder1.Zero();
        } else {
          unlockStep = _builder1.Zero();
        }
        return _builder1.Combine<Unit>(unlockStep, _builder1.Delay<Unit>(new SdlSimple.FlipScreenStep(_builder1)));
      }
    }

    [System.Serializable]
    internal class FlipScreenStep : FastFunc<Unit, Async<Unit>> {
      public AsyncBuilder _builder1;
      public FlipScreenStep(AsyncBuilder _builder1) {
        this._builder1 = _builder1;
      }
      /// <summary>
      /// Presents the finished frame; the return value of SDL_Flip is ignored.
      /// </summary>
      public override Async<Unit> Invoke(Unit unit) {
        Microsoft.FSharp.Core.Operators.ignore<int>(Tao.Sdl.Sdl.SDL_Flip(SdlSimple.sdlScreen));
        return _builder1.Zero();
      }
    }

    [System.Serializable]
    internal class InvokeDrawEventStep : FastFunc<Microsoft.FSharp.Core.Tuple<string,FastFunc<Unit,Unit>>, Async<Unit>> {
      public AsyncBuilder _builder1;
      public InvokeDrawEventStep(AsyncBuilder _builder1) {
        this._builder1 = _builder1;
      }
      /// <summary>
      /// Runs one draw action with a null Unit; nothing here catches an exception it throws.
      /// </summary>
      public override Async<Unit> Invoke(Microsoft.FSharp.Core.Tuple<string,FastFunc<Unit,Unit>> entry) {
        FastFunc<Unit,Unit> action = entry.Item2;
        action.Invoke(null);
        return _builder1.Zero();
      }
    }

    /// <summary>
    /// Turns the current SDL event into an sdlevent and fires it through sdlFire, choosing the case
    /// by the event's type byte.
    /// </summary>
    [System.Serializable]
    internal class DispatchEventStep : FastFunc<Unit, Async<Unit>> {
      public AsyncBuilder _builder1;
      public Ref<Tao.Sdl.Sdl.SDL_Event> @event;
      public Ref<int> running;
      public DispatchEventStep(AsyncBuilder _builder1, Ref<Tao.Sdl.Sdl.SDL_Event> @event, Ref<int> running) {
        this._builder1 = _builder1;
        this.@event = @event;
        this.running = running;
      }
      public override Async<Unit> Invoke(Unit unit) {
        int eventType = GetEventType.Get(Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event));
        // Subtracting 2 maps type 2 to KeyDown, 3 to KeyUp, 4 to MouseMove, 5 to MouseDown, 6 to
        // MouseUp and 7 to a joystick axis; every other type falls to the second switch.
        switch (eventType - 2) {
          case 0: {
            FastFunc<SdlSimple.sdlevent,Unit> fire = SdlSimple.sdlFire;
            Tao.Sdl.Sdl.SDL_Event current = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
            Tao.Sdl.Sdl.SDL_keysym keysym = current.key.keysym;
            fire.Invoke(new SdlSimple.sdlevent._KeyDown(keysym.sym));
            return _builder1.Zero();
          }
          case 1: {
            AsyncBuilder builder = _builder1;
            Tao.Sdl.Sdl.SDL_Event current = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
            Tao.Sdl.Sdl.SDL_keysym keysym = current.key.keysym;
            Async<Unit> escapeCheck;
            // A key up whose symbol is 27 sets running to 0. Remaining queued events are still
            // dispatched and one more frame is drawn before shutdown, and the KeyUp event is fired
            // either way.
            if (keysym.sym == 27) {
              Microsoft.FSharp.Core.Operators.op_ColonEquals<int>(this.running, 0);
              escapeCheck = _builder1.Zero();
            } else {
              escapeCheck = _builder1.Zero();
            }
            // The key-up event itself is fired by KeyUpStep, after the running check.
            return builder.Combine<Unit>(escapeCheck, _builder1.Delay<Unit>(new SdlSimple.KeyUpStep(_builder1, this.@event)));
          }
          case 2: {
            FastFunc<SdlSimple.sdlevent,Unit> fire = SdlSimple.sdlFire;
            Tao.Sdl.Sdl.SDL_Event current = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
            // x and y are read as shorts and widen to int in the event fields.
            short mouseX = current.motion.x;
            Tao.Sdl.Sdl.SDL_Event again = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
            short mouseY = again.motion.y;
            fire.Invoke(new SdlSimple.sdlevent._MouseMove(mouseX, mouseY));
            return _builder1.Zero();
          }
          case 3: {
            FastFunc<SdlSimple.sdlevent,Unit> fire = SdlSimple.sdlFire;
            Tao.Sdl.Sdl.SDL_Event current = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
            byte mouseButton = current.button.button;
            fire.Invoke(new SdlSimple.sdlevent._MouseDown(mouseButton));
            return _builder1.Zero();
          }
          case 4: {
            FastFunc<SdlSimple.sdlevent,Unit> fire = SdlSimple.sdlFire;
            Tao.Sdl.Sdl.SDL_Event current = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
            byte mouseButton = current.button.button;
            fire.Invoke(new SdlSimple.sdlevent._MouseUp(mouseButton));
            return _builder1.Zero();
          }
          case 5: {
            Tao.Sdl.Sdl.SDL_Event current = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
            Tao.Sdl.Sdl.SDL_JoyAxisEvent axisEvent = current.jaxis;
            // which is the joystick index: 0 fires JoyAxis1, 1 fires JoyAxis2, and any other index
            // reaches failwith and throws.
            switch (axisEvent.which) {
              case 0: {
                FastFunc<SdlSimple.sdlevent,Unit> fire = SdlSimple.sdlFire;
                Tao.Sdl.Sdl.SDL_Event again = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
                byte axis = again.jaxis.axis;
                // The axis value comes from GetJaxisValue applied to the same current event.
                short value = GetJaxisValue.Get(Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event));
                fire.Invoke(new SdlSimple.sdlevent._JoyAxis1(axis, value));
                return _builder1.Zero();
              }
              case 1: {
                FastFunc<SdlSimple.sdlevent,Unit> fire = SdlSimple.sdlFire;
                Tao.Sdl.Sdl.SDL_Event again = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
                byte axis = again.jaxis.axis;
                short value = GetJaxisValue.Get(Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event));
                fire.Invoke(new SdlSimple.sdlevent._JoyAxis2(axis, value));
                return _builder1.Zero();
              }
              default:
                Microsoft.FSharp.Core.Operators.failwith<Unit>("SdlSimple only supports 2 joysticks at present. (this is easy to fix)");
                return _builder1.Zero();
            }
          }
          default:
            // Type 10 is joystick button down and type 11 joystick button up, each split by
            // joystick index like the axis case.
            switch (eventType - 10) {
              case 0: {
                Tao.Sdl.Sdl.SDL_Event current = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
                Tao.Sdl.Sdl.SDL_JoyButtonEvent buttonEvent = current.jbutton;
                switch (buttonEvent.which) {
                  case 0: {
                    FastFunc<SdlSimple.sdlevent,Unit> fire = SdlSimple.sdlFire;
                    Tao.Sdl.Sdl.SDL_Event again = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
                    byte button = again.jbutton.button;
                    fire.Invoke(new SdlSimple.sdlevent._JoyButtonDown1(button));
                    return _builder1.Zero();
                  }
                  case 1: {
                    FastFunc<SdlSimple.sdlevent,Unit> fire = SdlSimple.sdlFire;
                    Tao.Sdl.Sdl.SDL_Event again = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
                    byte button = again.jbutton.button;
                    fire.Invoke(new SdlSimple.sdlevent._JoyButtonDown2(button));
                    return _builder1.Zero();
                  }
                  default:
                    Microsoft.FSharp.Core.Operators.failwith<Unit>("SdlSimple only supports 2 joysticks at present. (this is easy to fix)");
                    return _builder1.Zero();
                }
              }
              case 1: {
                Tao.Sdl.Sdl.SDL_Event current = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
                Tao.Sdl.Sdl.SDL_JoyButtonEvent buttonEvent = current.jbutton;
                switch (buttonEvent.which) {
                  case 0: {
                    FastFunc<SdlSimple.sdlevent,Unit> fire = SdlSimple.sdlFire;
                    Tao.Sdl.Sdl.SDL_Event again = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
                    byte button = again.jbutton.button;
                    fire.Invoke(new SdlSimple.sdlevent._JoyButtonUp1(button));
                    return _builder1.Zero();
                  }
                  case 1: {
                    FastFunc<SdlSimple.sdlevent,Unit> fire = SdlSimple.sdlFire;
                    Tao.Sdl.Sdl.SDL_Event again = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
                    byte button = again.jbutton.button;
                    fire.Invoke(new SdlSimple.sdlevent._JoyButtonUp2(button));
                    return _builder1.Zero();
                  }
                  default:
                    Microsoft.FSharp.Core.Operators.failwith<Unit>("SdlSimple only supports 2 joysticks at present. (this is easy to fix)");
                    return _builder1.Zero();
                }
              }
              default:
                // Any other event type fires nothing and yields an empty step.
                return _builder1.Zero();
            }
        }
      }
    }

    /// <summary>
    /// Fires KeyUp with the key symbol of the current event.
    /// </summary>
    [System.Serializable]
    internal class KeyUpStep : FastFunc<Unit, Async<Unit>> {
      public AsyncBuilder _builder1;
      public Ref<Tao.Sdl.Sdl.SDL_Event> @event;
      public KeyUpStep(AsyncBuilder _builder1, Ref<Tao.Sdl.Sdl.SDL_Event> @event) {
        this._builder1 = _builder1;
        this.@event = @event;
      }
      public override Async<Unit> Invoke(Unit unit) {
        FastFunc<SdlSimple.sdlevent,Unit> fire = SdlSimple.sdlFire;
        Tao.Sdl.Sdl.SDL_Event current = Microsoft.FSharp.Core.Operators.op_Dereference<Tao.Sdl.Sdl.SDL_Event>(this.@event);
        Tao.Sdl.Sdl.SDL_keysym keysym = current.key.keysym;
        fire.Invoke(new SdlSimple.sdlevent._KeyUp(keysym.sym));
        return _builder1.Zero();
      }
    }

    /// <summary>
    /// Loop condition of the event pump. SDL_PollEvent writes the next event into the shared cell
    /// and returns 1 while an event was waiting, so each run of the body sees a fresh event.
    /// </summary>
    [System.Serializable]
    internal class PollEventPredicate : FastFunc<Unit, bool> {
      public Ref<Tao.Sdl.Sdl.SDL_Event> @event;
      public PollEventPredicate(Ref<Tao.Sdl.Sdl.SDL_Event> @event) {
        this.@event = @event;
      }
      public override bool Invoke(Unit unit) {
        return Tao.Sdl.Sdl.SDL_PollEvent(out this.@event._contents) == 1;
      }
    }

    /// <summary>
    /// Outer loop condition, checked once per frame, so a change to running takes effect only after
    /// the frame in progress ends.
    /// </summary>
    [System.Serializable]
    internal class IsRunningPredicate : FastFunc<Unit, bool> {
      public Ref<int> running;
      public IsRunningPredicate(Ref<int> running) {
        this.running = running;
      }
      public override bool Invoke(Unit unit) {
        return Microsoft.FSharp.Core.Operators.op_Dereference<int>(this.running) == 1;
      }
    }

    /// <summary>
    /// Opens the joystick at the given index; the returned handle is discarded.
    /// </summary>
    [System.Serializable]
    internal class OpenJoystickStep : FastFunc<int, Async<Unit>> {
      public AsyncBuilder _builder1;
      public OpenJoystickStep(AsyncBuilder _builder1) {
        this._builder1 = _builder1;
      }
      public override Async<Unit> Invoke(int index) {
        Tao.Sdl.Sdl.SDL_JoystickOpen(index);
        return _builder1.Zero();
      }
    }

    /// <summary>
    /// Error handler for the palette step: whatever exception arrives, it yields an empty step, so
    /// startup continues.
    /// </summary>
    [System.Serializable]
    internal class IgnoreErrorHandler : FastFunc<System.Exception, Async<Unit>> {
      public AsyncBuilder _builder1;
      public IgnoreErrorHandler(AsyncBuilder _builder1) {
        this._builder1 = _builder1;
      }
      public override Async<Unit> Invoke(System.Exception error) {
        return _builder1.Zero();
      }
    }

    /// <summary>
    /// Uses the first existing palette file of three paths, tried in list order; the last one is
    /// relative and resolves against the current directory. If none exists, find throws and the
    /// surrounding handler ignores the error.
    /// </summary>
    [System.Serializable]
    internal class LoadPaletteStep : FastFunc<Unit, Async<Unit>> {
      public AsyncBuilder _builder1;
      public LoadPaletteStep(AsyncBuilder _builder1) {
        this._builder1 = _builder1;
      }
      public override Async<Unit> Invoke(Unit unit) {
        Microsoft.FSharp.Collections.List<string> paths = new Microsoft.FSharp.Collections.List<string>._Cons("/usr/local/share/libpcxf/palette.gpl", new Microsoft.FSharp.Collections.List<string>._Cons("/usr/share/libpcxf/palette.gpl", new Microsoft.FSharp.Collections.List<string>._Cons("palette.gpl", Microsoft.FSharp.Collections.List<string>.uniq_Empty)));
        Microsoft.FSharp.Core.Operators.ignore<int>(SdlSimple.setPalette(Microsoft.FSharp.Collections.ListModule.find<string>(new SdlSimple.FileExistsPredicate(), paths)));
        return _builder1.Zero();
      }
    }

    [System.Serializable]
    internal class FileExistsPredicate : FastFunc<string, bool> {
      public FileExistsPredicate() {
      }
      public override bool Invoke(string path) {
        return System.IO.File.Exists(path);
      }
    }

    [System.Serializable]
    internal partial class EventMatchHandler : FastFunc<SdlSimple.sdlevent,Unit> {
      /// <summary>
      /// The builder whose event this handler matches against.
      /// </summary>
      public SdlSimple.EventMonad @this;
      public FastFunc<Unit,Unit> f;
      /// <summary>
      /// Runs f only when the fired event equals the one given to onevent, meaning the same case
      /// with the same field values. KeyDown 97 matches only KeyDown 97, and a MouseMove handler
      /// runs only for that exact position.
      /// </summary>
      public override Unit Invoke(SdlSimple.sdlevent e) {
        if (e.Equals(this.@this.eventValue)) {
          return this.f.Invoke(null);
        } else {
          return null;
        }
      }
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)][System.Serializable]
    public class EventMonad {
      internal SdlSimple.sdlevent eventValue;
      public EventMonad(SdlSimple.sdlevent evnt) {
        this.eventValue = evnt;
      }
      
      /// <summary>
      /// Each call adds another subscription to the current events value, so running the same block
      /// twice runs its body twice for each matching event.
      /// </summary>
      public void Delay(FastFunc<Unit,Unit> f) {
        Microsoft.FSharp.Control.EventModule.listen<SdlSimple.sdlevent, Handler<SdlSimple.sdlevent>>(new SdlSimple.EventMatchHandler(this, f), SdlSimple.events);
      }
      
      public void Zero() {
      }
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)][System.Serializable]
    public class DrawMonad {
      internal string drawName;
      public DrawMonad(string name) {
        this.drawName = name;
      }
      
      public void Delay(FastFunc<Unit,Unit> f) {
        // Goes through drawfire, so before SdlSimpleSetup the message reaches the no-op handler
        // and is lost.
        SdlSimple.drawfire.Invoke(new SdlSimple.sdldraw._Draw(this.drawName, f));
      }
      
      public void Zero() {
      }
    }

    /// <summary>
    /// Returns a default SDL_Color, with every field zero, for any index.
    /// </summary>
    [System.Serializable]
    internal class DefaultColorFunc : FastFunc<int, Tao.Sdl.Sdl.SDL_Color> {
      public DefaultColorFunc() {
      }
      public override Tao.Sdl.Sdl.SDL_Color Invoke(int i) {
        return new Tao.Sdl.Sdl.SDL_Color();
      }
    }

    /// <summary>
    /// Initial draw fire function: ignores every message.
    /// </summary>
    [System.Serializable]
    internal class NoOpDrawHandler : FastFunc<SdlSimple.sdldraw,Unit> {
      public NoOpDrawHandler() {
      }
      public override Unit Invoke(SdlSimple.sdldraw x) {
        return null;
      }
    }

    /// <summary>
    /// Initial input fire function: ignores every event.
    /// </summary>
    [System.Serializable]
    internal class NoOpEventHandler : FastFunc<SdlSimple.sdlevent,Unit> {
      public NoOpEventHandler() {
      }
      public override Unit Invoke(SdlSimple.sdlevent x) {
        return null;
      }
    }

    /// <summary>
    /// Draw-list messages as an F#-style union: Draw adds a named action, while UnDraw and Erase
    /// remove entries by name. The case is found by type tests.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class sdldraw : System.IComparable, Microsoft.FSharp.Core.IStructuralHash {
      public const int tag_Draw = 0;
      public const int tag_UnDraw = 1;
      public const int tag_Erase = 2;
      [DebuggerNonUserCode]
      public int Tag {
        [DebuggerNonUserCode]
        get {
          if (this is SdlSimple.sdldraw._Erase)
            return tag_Erase;
          else if (this is SdlSimple.sdldraw._UnDraw)
            return tag_UnDraw;
          else
            return tag_Draw;
        }
      }
      
      [DebuggerNonUserCode]
      public sdldraw() {
      }
      
      [DebuggerNonUserCode]
      public bool IsDraw() {
        return this is SdlSimple.sdldraw._Draw;
      }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public string Draw1 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdldraw._Draw)this)._Draw1;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      [DebuggerNonUserCode]
      public FastFunc<Unit,Unit> Draw2 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdldraw._Draw)this)._Draw2;
        }
      }
      
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      public static SdlSimple.sdldraw Draw(string Draw1, FastFunc<Unit,Unit> Draw2) {
        return new SdlSimple.sdldraw._Draw(Draw1, Draw2);
      }
      
      [DebuggerNonUserCode]
      public bool IsUnDraw() {
        return this is SdlSimple.sdldraw._UnDraw;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string UnDraw1 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdldraw._UnDraw)this)._UnDraw1;
        }
      }
      
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      public static SdlSimple.sdldraw UnDraw(string UnDraw1) {
        return new SdlSimple.sdldraw._UnDraw(UnDraw1);
      }
      
      [DebuggerNonUserCode]
      public bool IsErase() {
        return this is SdlSimple.sdldraw._Erase;
      }
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public string Erase1 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdldraw._Erase)this)._Erase1;
        }
      }
      
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      [DebuggerNonUserCode]
      public static SdlSimple.sdldraw Erase(string Erase1) {
        return new SdlSimple.sdldraw._Erase(Erase1);
      }
      public virtual int CompareTo(object obj) {
        return this.CompareTo((SdlSimple.sdldraw)obj);
      }
      /// <summary>
      /// Starts a structural hash with a budget of 18 nodes, which is shared with nested values.
      /// </summary>
      public override int GetHashCode() {
        int num = 18;
        return ((Microsoft.FSharp.Core.IStructuralHash)this).GetStructuralHashCode(ref num);
      }
      
      /// <summary>
      /// Mixes the case and its fields into one int while spending nodesRemaining: one unit for
      /// this node and one for each string hashed. A null name contributes 0.
      /// </summary>
      public int GetStructuralHashCode(ref int nodesRemaining) {
        int hash = 0;
        nodesRemaining = nodesRemaining - 1;
        if (this is SdlSimple.sdldraw._UnDraw) {
          hash = 1;
          if (nodesRemaining != 0) {
            string name = ((SdlSimple.sdldraw._UnDraw)this)._UnDraw1;
            int nameHash;
            if (name != null) {
              nodesRemaining = nodesRemaining - 1;
              nameHash = name.GetHashCode();
            } else {
              nameHash = 0;
            }
            // Each step adds a fixed constant, the new value and the old hash shifted left 6 and
            // right 2, so the order in which fields are mixed changes the result.
            hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
          }
          return hash;
        }
        if (this is SdlSimple.sdldraw._Erase) {
          hash = 2;
          if (nodesRemaining != 0) {
            string name = ((SdlSimple.sdldraw._Erase)this)._Erase1;
            int nameHash;
            if (name != null) {
              nodesRemaining = nodesRemaining - 1;
              nameHash = name.GetHashCode();
            } else {
              nameHash = 0;
            }
            hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
          }
          return hash;
        }
        // Draw hashes its action first, through F#'s generic hash with the shared budget, and then
        // its name if budget remains.
        hash = 0;
        if (nodesRemaining != 0) {
          FastFunc<Unit,Unit> action = ((SdlSimple.sdldraw._Draw)this)._Draw2;
          hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashParamIntrinsic<FastFunc<Unit,Unit>>(action, ref nodesRemaining) + ((hash << 6) + (hash >> 2)));
          if (nodesRemaining != 0) {
            string name = ((SdlSimple.sdldraw._Draw)this)._Draw1;
            int nameHash;
            if (name != null) {
              nodesRemaining = nodesRemaining - 1;
              nameHash = name.GetHashCode();
            } else {
              nameHash = 0;
            }
            hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
          }
        }
        return hash;
      }
      /// <summary>
      /// Orders by tag first (Draw 0, UnDraw 1, Erase 2), then ordinally by name, and for Draw then
      /// by action through F#'s generic comparison; a null obj makes this one sort after it.
      /// </summary>
      public int CompareTo(SdlSimple.sdldraw obj) {
        if (this != null) {
          if (obj != null) {
            int thisTag = this.Tag;
            int objTag = obj.Tag;
            if (thisTag == objTag) {
              if (this is SdlSimple.sdldraw._UnDraw) {
                return string.CompareOrdinal(((SdlSimple.sdldraw._UnDraw)this)._UnDraw1, ((SdlSimple.sdldraw._UnDraw)obj)._UnDraw1);
              }
              if (this is SdlSimple.sdldraw._Erase) {
                return string.CompareOrdinal(((SdlSimple.sdldraw._Erase)this)._Erase1, ((SdlSimple.sdldraw._Erase)obj)._Erase1);
              }
              int nameOrder = string.CompareOrdinal(((SdlSimple.sdldraw._Draw)this)._Draw1, ((SdlSimple.sdldraw._Draw)obj)._Draw1);
              if (nameOrder < 0) {
                return nameOrder;
              }
              if (nameOrder > 0) {
                return nameOrder;
              }
              FastFunc<Unit,Unit> left = ((SdlSimple.sdldraw._Draw)this)._Draw2;
              FastFunc<Unit,Unit> right = ((SdlSimple.sdldraw._Draw)obj)._Draw2;
              return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonIntrinsicBiModal<FastFunc<Unit,Unit>>(left, right);
            } else {
              // Tag difference, so Draw against Erase gives 0 - 2 = -2.
              return thisTag - objTag;
            }
          } else {
            return 1;
          }
        } else {
          return -1;
        }
      }
      /// <summary>
      /// True only for the same case with ordinally equal names and, for Draw, actions equal under
      /// F#'s generic equality; a null on either side gives false.
      /// </summary>
      public bool Equals(SdlSimple.sdldraw obj) {
        if (this != null) {
          if (obj != null) {
            int thisTag = this.Tag;
            int objTag = obj.Tag;
            if (thisTag == objTag) {
              if (this is SdlSimple.sdldraw._UnDraw) {
                return string.Equals(((SdlSimple.sdldraw._UnDraw)this)._UnDraw1, ((SdlSimple.sdldraw._UnDraw)obj)._UnDraw1);
              }
              if (this is SdlSimple.sdldraw._Erase) {
                return string.Equals(((SdlSimple.sdldraw._Erase)this)._Erase1, ((SdlSimple.sdldraw._Erase)obj)._Erase1);
              }
              if (string.Equals(((SdlSimple.sdldraw._Draw)this)._Draw1, ((SdlSimple.sdldraw._Draw)obj)._Draw1)) {
                FastFunc<Unit,Unit> left = ((SdlSimple.sdldraw._Draw)this)._Draw2;
                FastFunc<Unit,Unit> right = ((SdlSimple.sdldraw._Draw)obj)._Draw2;
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FastFunc<Unit,Unit>>(left, right);
              } else {
                return false;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return false;
        }
      }
      /// <summary>
      /// Anything that is not an sdldraw, null included, is unequal.
      /// </summary>
      public sealed override bool Equals(object obj) {
        if (!(obj is SdlSimple.sdldraw))
          return false;
        else {
          return this.Equals((SdlSimple.sdldraw)obj);
        }
      }
      
      /// <summary>
      /// Draw case: a name and an action taking Unit.
      /// </summary>
      [System.Serializable]
      public class _Draw : SdlSimple.sdldraw {
        public readonly string _Draw1;
        public readonly FastFunc<Unit,Unit> _Draw2;
        [DebuggerNonUserCode]
        public _Draw(string _Draw1, FastFunc<Unit,Unit> _Draw2) : 
            base() {
          this._Draw1 = _Draw1;
          this._Draw2 = _Draw2;
        }
      }
      
      /// <summary>
      /// UnDraw case: the name whose entries are removed.
      /// </summary>
      [System.Serializable]
      public class _UnDraw : SdlSimple.sdldraw {
        public readonly string _UnDraw1;
        [DebuggerNonUserCode]
        public _UnDraw(string _UnDraw1) : 
            base() {
          this._UnDraw1 = _UnDraw1;
        }
      }
      
      /// <summary>
      /// Erase case: also a name; the draw handler removes its entries exactly as it does for
      /// UnDraw.
      /// </summary>
      [System.Serializable]
      public class _Erase : SdlSimple.sdldraw {
        public readonly string _Erase1;
        [DebuggerNonUserCode]
        public _Erase(string _Erase1) : 
            base() {
          this._Erase1 = _Erase1;
        }
      }
    }

    /// <summary>
    /// Input events as an F#-style union with an explicit tag, from 0 for KeyUp to 10 for
    /// JoyButtonUp2, set by each case's constructor. DispatchEventStep builds these values and
    /// EventMatchHandler compares them.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class sdlevent : System.IComparable, Microsoft.FSharp.Core.IStructuralHash {
      /// <summary>
      /// Set once by the subclass constructor and read by Tag, the Is tests, hashing, comparison
      /// and equality.
      /// </summary>
      public int tag;
      public const int tag_KeyUp = 0;
      public const int tag_KeyDown = 1;
      public const int tag_MouseMove = 2;
      public const int tag_MouseUp = 3;
      public const int tag_MouseDown = 4;
      public const int tag_JoyAxis1 = 5;
      public const int tag_JoyAxis2 = 6;
      public const int tag_JoyButtonDown1 = 7;
      public const int tag_JoyButtonDown2 = 8;
      public const int tag_JoyButtonUp1 = 9;
      public const int tag_JoyButtonUp2 = 10;
      [DebuggerNonUserCode]
      public int Tag {
        [DebuggerNonUserCode]
        get {
          return this.tag;
        }
      }
      
      [DebuggerNonUserCode]
      public sdlevent(int tag) {
        this.tag = tag;
      }
      
      /// <summary>
      /// The Is tests read the tag, not the runtime type.
      /// </summary>
      [DebuggerNonUserCode]
      public bool IsKeyUp() {
        return (this.tag) == 0;
      }
      /// <summary>
      /// Field getters cast to the matching case and throw InvalidCastException when called on any
      /// other case.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public int KeyUp1 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdlevent._KeyUp)this)._KeyUp1;
        }
      }
      
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      public static SdlSimple.sdlevent KeyUp(int KeyUp1) {
        return new SdlSimple.sdlevent._KeyUp(KeyUp1);
      }
      
      [DebuggerNonUserCode]
      public bool IsKeyDown() {
        return (this.tag) == 1;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public int KeyDown1 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdlevent._KeyDown)this)._KeyDown1;
        }
      }
      
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      public static SdlSimple.sdlevent KeyDown(int KeyDown1) {
        return new SdlSimple.sdlevent._KeyDown(KeyDown1);
      }
      
      [DebuggerNonUserCode]
      public bool IsMouseMove() {
        return (this.tag) == 2;
      }
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public int MouseMove1 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdlevent._MouseMove)this)._MouseMove1;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
      [DebuggerNonUserCode]
      public int MouseMove2 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdlevent._MouseMove)this)._MouseMove2;
        }
      }
      
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      [DebuggerNonUserCode]
      public static SdlSimple.sdlevent MouseMove(int MouseMove1, int MouseMove2) {
        return new SdlSimple.sdlevent._MouseMove(MouseMove1, MouseMove2);
      }
      
      [DebuggerNonUserCode]
      public bool IsMouseUp() {
        return (this.tag) == 3;
      }
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public int MouseUp1 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdlevent._MouseUp)this)._MouseUp1;
        }
      }
      
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      [DebuggerNonUserCode]
      public static SdlSimple.sdlevent MouseUp(int MouseUp1) {
        return new SdlSimple.sdlevent._MouseUp(MouseUp1);
      }
      
      [DebuggerNonUserCode]
      public bool IsMouseDown() {
        return (this.tag) == 4;
      }
      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public int MouseDown1 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdlevent._MouseDown)this)._MouseDown1;
        }
      }
      
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      [DebuggerNonUserCode]
      public static SdlSimple.sdlevent MouseDown(int MouseDown1) {
        return new SdlSimple.sdlevent._MouseDown(MouseDown1);
      }
      
      [DebuggerNonUserCode]
      public bool IsJoyAxis1() {
        return (this.tag) == 5;
      }
      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public int JoyAxis11 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdlevent._JoyAxis1)this)._JoyAxis11;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
      [DebuggerNonUserCode]
      public int JoyAxis12 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdlevent._JoyAxis1)this)._JoyAxis12;
        }
      }
      
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      [DebuggerNonUserCode]
      public static SdlSimple.sdlevent JoyAxis1(int JoyAxis11, int JoyAxis12) {
        return new SdlSimple.sdlevent._JoyAxis1(JoyAxis11, JoyAxis12);
      }
      
      [DebuggerNonUserCode]
      public bool IsJoyAxis2() {
        return (this.tag) == 6;
      }
      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
      [DebuggerNonUserCode]
      public int JoyAxis21 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdlevent._JoyAxis2)this)._JoyAxis21;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
      [DebuggerNonUserCode]
      public int JoyAxis22 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdlevent._JoyAxis2)this)._JoyAxis22;
        }
      }
      
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      [DebuggerNonUserCode]
      public static SdlSimple.sdlevent JoyAxis2(int JoyAxis21, int JoyAxis22) {
        return new SdlSimple.sdlevent._JoyAxis2(JoyAxis21, JoyAxis22);
      }
      
      [DebuggerNonUserCode]
      public bool IsJoyButtonDown1() {
        return (this.tag) == 7;
      }
      [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
      [DebuggerNonUserCode]
      public int JoyButtonDown11 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdlevent._JoyButtonDown1)this)._JoyButtonDown11;
        }
      }
      
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      [DebuggerNonUserCode]
      public static SdlSimple.sdlevent JoyButtonDown1(int JoyButtonDown11) {
        return new SdlSimple.sdlevent._JoyButtonDown1(JoyButtonDown11);
      }
      
      [DebuggerNonUserCode]
      public bool IsJoyButtonDown2() {
        return (this.tag) == 8;
      }
      [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
      [DebuggerNonUserCode]
      public int JoyButtonDown21 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdlevent._JoyButtonDown2)this)._JoyButtonDown21;
        }
      }
      
      [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
      [DebuggerNonUserCode]
      public static SdlSimple.sdlevent JoyButtonDown2(int JoyButtonDown21) {
        return new SdlSimple.sdlevent._JoyButtonDown2(JoyButtonDown21);
      }
      
      [DebuggerNonUserCode]
      public bool IsJoyButtonUp1() {
        return (this.tag) == 9;
      }
      [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
      [DebuggerNonUserCode]
      public int JoyButtonUp11 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdlevent._JoyButtonUp1)this)._JoyButtonUp11;
        }
      }
      
      [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
      [DebuggerNonUserCode]
      public static SdlSimple.sdlevent JoyButtonUp1(int JoyButtonUp11) {
        return new SdlSimple.sdlevent._JoyButtonUp1(JoyButtonUp11);
      }
      
      [DebuggerNonUserCode]
      public bool IsJoyButtonUp2() {
        return (this.tag) == tag_JoyButtonUp2;
      }
      [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
      [DebuggerNonUserCode]
      public int JoyButtonUp21 {
        [DebuggerNonUserCode]
        get {
          return ((SdlSimple.sdlevent._JoyButtonUp2)this)._JoyButtonUp21;
        }
      }
      
      [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
      [DebuggerNonUserCode]
      public static SdlSimple.sdlevent JoyButtonUp2(int JoyButtonUp21) {
        return new SdlSimple.sdlevent._JoyButtonUp2(JoyButtonUp21);
      }
      /// <summary>
      /// Casts obj to sdlevent, which throws InvalidCastException for any other type.
      /// </summary>
      public virtual int CompareTo(object obj) {
        return this.CompareTo((SdlSimple.sdlevent)obj);
      }
      /// <summary>
      /// Same budget scheme as sdldraw, starting at 18.
      /// </summary>
      public override int GetHashCode() {
        int num = 18;
        return ((Microsoft.FSharp.Core.IStructuralHash)this).GetStructuralHashCode(ref num);
      }

      /// <summary>
      /// Mixing step: a fixed constant plus the value plus the hash shifted left 6 plus the hash
      /// shifted right 2.
      /// </summary>
      private static int Combine(int hash, int value) {
        return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
      }
      
      /// <summary>
      /// Starts from the tag (0 for KeyUp), then mixes in the first field and, for two-field cases,
      /// the second, each costing one unit of budget. Example: KeyDown 97 starts at 1 and becomes
      /// the constant plus 97 + 64 + 0.
      /// </summary>
      public int GetStructuralHashCode(ref int nodesRemaining) {
        int hash = 0;
        nodesRemaining = nodesRemaining - 1;
        int first;
        int second;
        bool hasSecond = false;
        switch (this.tag) {
          case 1:
            first = ((SdlSimple.sdlevent._KeyDown)this)._KeyDown1;
            second = 0;
            break;
          case 2:
            // Two-field cases mix their second field first: for MouseMove that is y, then x.
            first = ((SdlSimple.sdlevent._MouseMove)this)._MouseMove2;
            second = ((SdlSimple.sdlevent._MouseMove)this)._MouseMove1;
            hasSecond = true;
            break;
          case 3:
            first = ((SdlSimple.sdlevent._MouseUp)this)._MouseUp1;
            second = 0;
            break;
          case 4:
            first = ((SdlSimple.sdlevent._MouseDown)this)._MouseDown1;
            second = 0;
            break;
          case 5:
            first = ((SdlSimple.sdlevent._JoyAxis1)this)._JoyAxis12;
            second = ((SdlSimple.sdlevent._JoyAxis1)this)._JoyAxis11;
            hasSecond = true;
            break;
          case 6:
            first = ((SdlSimple.sdlevent._JoyAxis2)this)._JoyAxis22;
            second = ((SdlSimple.sdlevent._JoyAxis2)this)._JoyAxis21;
            hasSecond = true;
            break;
          case 7:
            first = ((SdlSimple.sdlevent._JoyButtonDown1)this)._JoyButtonDown11;
            second = 0;
            break;
          case 8:
            first = ((SdlSimple.sdlevent._JoyButtonDown2)this)._JoyButtonDown21;
            second = 0;
            break;
          case 9:
            first = ((SdlSimple.sdlevent._JoyButtonUp1)this)._JoyButtonUp11;
            second = 0;
            break;
          case 10:
            first = ((SdlSimple.sdlevent._JoyButtonUp2)this)._JoyButtonUp21;
            second = 0;
            break;
          default:
            first = ((SdlSimple.sdlevent._KeyUp)this)._KeyUp1;
            second = 0;
            break;
        }
        // A tag outside 1..10 hashes as 0, the same as KeyUp.
        hash = (this.tag >= 1 && this.tag <= 10) ? this.tag : 0;
        // With the starting budget of 18 the first decrement leaves 17, so a top-level call always
        // mixes in both fields.
        if (nodesRemaining != 0) {
          nodesRemaining = nodesRemaining - 1;
          hash = Combine(hash, first);
          if (hasSecond && nodesRemaining != 0) {
            nodesRemaining = nodesRemaining - 1;
            hash = Combine(hash, second);
          }
        }
        return hash;
      }

      /// <summary>
      /// Returns -1, 0 or 1 rather than a difference, so large field values cannot overflow the
      /// result.
      /// </summary>
      private static int CompareInts(int left, int right) {
        if (left < right) {
          return -1;
        }
        return (left > right) ? 1 : 0;
      }

      /// <summary>
      /// Orders by tag, then field by field in declaration order. Examples: KeyUp against MouseMove
      /// gives 0 - 2 = -2; MouseMove(5, 9) against MouseMove(5, 3) ties on x and returns 1 from y.
      /// </summary>
      public int CompareTo(SdlSimple.sdlevent obj) {
        if (this != null) {
          if (obj != null) {
            int x = this.tag;
            int y = obj.tag;
            if (x == y) {
              switch (this.tag) {
                case 1:
                  return CompareInts(((SdlSimple.sdlevent._KeyDown)this)._KeyDown1, ((SdlSimple.sdlevent._KeyDown)obj)._KeyDown1);
                case 2: {
                  int order = CompareInts(((SdlSimple.sdlevent._MouseMove)this)._MouseMove1, ((SdlSimple.sdlevent._MouseMove)obj)._MouseMove1);
                  if (order < 0) {
                    return order;
                  }
                  if (order > 0) {
                    return order;
                  }
                  return CompareInts(((SdlSimple.sdlevent._MouseMove)this)._MouseMove2, ((SdlSimple.sdlevent._MouseMove)obj)._MouseMove2);
                }
                case 3:
                  return CompareInts(((SdlSimple.sdlevent._MouseUp)this)._MouseUp1, ((SdlSimple.sdlevent._MouseUp)obj)._MouseUp1);
                case 4:
                  return CompareInts(((SdlSimple.sdlevent._MouseDown)this)._MouseDown1, ((SdlSimple.sdlevent._MouseDown)obj)._MouseDown1);
                case 5: {
                  int order = CompareInts(((SdlSimple.sdlevent._JoyAxis1)this)._JoyAxis11, ((SdlSimple.sdlevent._JoyAxis1)obj)._JoyAxis11);
                  if (order < 0) {
                    return order;
                  }
                  if (order > 0) {
                    return order;
                  }
                  return CompareInts(((SdlSimple.sdlevent._JoyAxis1)this)._JoyAxis12, ((SdlSimple.sdlevent._JoyAxis1)obj)._JoyAxis12);
                }
                case 6: {
                  int order = CompareInts(((SdlSimple.sdlevent._JoyAxis2)this)._JoyAxis21, ((SdlSimple.sdlevent._JoyAxis2)obj)._JoyAxis21);
                  if (order < 0) {
                    return order;
                  }
                  if (order > 0) {
                    return order;
                  }
                  return CompareInts(((SdlSimple.sdlevent._JoyAxis2)this)._JoyAxis22, ((SdlSimple.sdlevent._JoyAxis2)obj)._JoyAxis22);
                }
                case 7:
                  return CompareInts(((SdlSimple.sdlevent._JoyButtonDown1)this)._JoyButtonDown11, ((SdlSimple.sdlevent._JoyButtonDown1)obj)._JoyButtonDown11);
                case 8:
                  return CompareInts(((SdlSimple.sdlevent._JoyButtonDown2)this)._JoyButtonDown21, ((SdlSimple.sdlevent._JoyButtonDown2)obj)._JoyButtonDown21);
                case 9:
                  return CompareInts(((SdlSimple.sdlevent._JoyButtonUp1)this)._JoyButtonUp11, ((SdlSimple.sdlevent._JoyButtonUp1)obj)._JoyButtonUp11);
                case 10:
                  return CompareInts(((SdlSimple.sdlevent._JoyButtonUp2)this)._JoyButtonUp21, ((SdlSimple.sdlevent._JoyButtonUp2)obj)._JoyButtonUp21);
                default:
                  return CompareInts(((SdlSimple.sdlevent._KeyUp)this)._KeyUp1, ((SdlSimple.sdlevent._KeyUp)obj)._KeyUp1);
              }
            } else {
              return x - y;
            }
          } else {
            return 1;
          }
        } else {
          return -1;
        }
      }
      /// <summary>
      /// True only for the same tag with equal fields; a null on either side gives false. This is
      /// the test onevent handlers apply to each fired event.
      /// </summary>
      public bool Equals(SdlSimple.sdlevent obj) {
        if (this != null) {
          if (obj != null) {
            int x = this.tag;
            int y = obj.tag;
            if (x == y) {
              switch (this.tag) {
                case 1:
                  return ((SdlSimple.sdlevent._KeyDown)this)._KeyDown1 == ((SdlSimple.sdlevent._KeyDown)obj)._KeyDown1;
                case 2:
                  if (((SdlSimple.sdlevent._MouseMove)this)._MouseMove1 == ((SdlSimple.sdlevent._MouseMove)obj)._MouseMove1) {
                    return ((SdlSimple.sdlevent._MouseMove)this)._MouseMove2 == ((SdlSimple.sdlevent._MouseMove)obj)._MouseMove2;
                  }
                  return false;
                case 3:
                  return ((SdlSimple.sdlevent._MouseUp)this)._MouseUp1 == ((SdlSimple.sdlevent._MouseUp)obj)._MouseUp1;
                case 4:
                  return ((SdlSimple.sdlevent._MouseDown)this)._MouseDown1 == ((SdlSimple.sdlevent._MouseDown)obj)._MouseDown1;
                case 5:
                  if (((SdlSimple.sdlevent._JoyAxis1)this)._JoyAxis11 == ((SdlSimple.sdlevent._JoyAxis1)obj)._JoyAxis11) {
                    return ((SdlSimple.sdlevent._JoyAxis1)this)._JoyAxis12 == ((SdlSimple.sdlevent._JoyAxis1)obj)._JoyAxis12;
                  }
                  return false;
                case 6:
                  if (((SdlSimple.sdlevent._JoyAxis2)this)._JoyAxis21 == ((SdlSimple.sdlevent._JoyAxis2)obj)._JoyAxis21) {
                    return ((SdlSimple.sdlevent._JoyAxis2)this)._JoyAxis22 == ((SdlSimple.sdlevent._JoyAxis2)obj)._JoyAxis22;
                  }
                  return false;
                case 7:
                  return ((SdlSimple.sdlevent._JoyButtonDown1)this)._JoyButtonDown11 == ((SdlSimple.sdlevent._JoyButtonDown1)obj)._JoyButtonDown11;
                case 8:
                  return ((SdlSimple.sdlevent._JoyButtonDown2)this)._JoyButtonDown21 == ((SdlSimple.sdlevent._JoyButtonDown2)obj)._JoyButtonDown21;
                case 9:
                  return ((SdlSimple.sdlevent._JoyButtonUp1)this)._JoyButtonUp11 == ((SdlSimple.sdlevent._JoyButtonUp1)obj)._JoyButtonUp11;
                case 10:
                  return ((SdlSimple.sdlevent._JoyButtonUp2)this)._JoyButtonUp21 == ((SdlSimple.sdlevent._JoyButtonUp2)obj)._JoyButtonUp21;
                default:
                  return ((SdlSimple.sdlevent._KeyUp)this)._KeyUp1 == ((SdlSimple.sdlevent._KeyUp)obj)._KeyUp1;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return false;
        }
      }
      /// <summary>
      /// Anything that is not an sdlevent, null included, is unequal.
      /// </summary>
      public sealed override bool Equals(object obj) {
        if (!(obj is SdlSimple.sdlevent))
          return false;
        else {
          return this.Equals((SdlSimple.sdlevent)obj);
        }
      }
      
      /// <summary>
      /// Each case passes its own tag value to the base constructor, and its fields are readonly,
      /// so an event never changes after it is created.
      /// </summary>
      [System.Serializable]
      public class _KeyUp : SdlSimple.sdlevent {
        public readonly int _KeyUp1;
        [DebuggerNonUserCode]
        public _KeyUp(int _KeyUp1) : 
            base(0) {
          this._KeyUp1 = _KeyUp1;
        }
      }
      
      [System.Serializable]
      public class _KeyDown : SdlSimple.sdlevent {
        public readonly int _KeyDown1;
        [DebuggerNonUserCode]
        public _KeyDown(int _KeyDown1) : 
            base(1) {
          this._KeyDown1 = _KeyDown1;
        }
      }
      
      [System.Serializable]
      public class _MouseMove : SdlSimple.sdlevent {
        public readonly int _MouseMove1;
        public readonly int _MouseMove2;
        [DebuggerNonUserCode]
        public _MouseMove(int _MouseMove1, int _MouseMove2) : 
            base(2) {
          this._MouseMove1 = _MouseMove1;
          this._MouseMove2 = _MouseMove2;
        }
      }
      
      [System.Serializable]
      public class _MouseUp : SdlSimple.sdlevent {
        public readonly int _MouseUp1;
        [DebuggerNonUserCode]
        public _MouseUp(int _MouseUp1) : 
            base(3) {
          this._MouseUp1 = _MouseUp1;
        }
      }
      
      [System.Serializable]
      public class _MouseDown : SdlSimple.sdlevent {
        public readonly int _MouseDown1;
        [DebuggerNonUserCode]
        public _MouseDown(int _MouseDown1) : 
            base(4) {
          this._MouseDown1 = _MouseDown1;
        }
      }
      
      [System.Serializable]
      public class _JoyAxis1 : SdlSimple.sdlevent {
        public readonly int _JoyAxis11;
        public readonly int _JoyAxis12;
        [DebuggerNonUserCode]
        public _JoyAxis1(int _JoyAxis11, int _JoyAxis12) : 
            base(5) {
          this._JoyAxis11 = _JoyAxis11;
          this._JoyAxis12 = _JoyAxis12;
        }
      }
      
      [System.Serializable]
      public class _JoyAxis2 : SdlSimple.sdlevent {
        public readonly int _JoyAxis21;
        public readonly int _JoyAxis22;
        [DebuggerNonUserCode]
        public _JoyAxis2(int _JoyAxis21, int _JoyAxis22) : 
            base(6) {
          this._JoyAxis21 = _JoyAxis21;
          this._JoyAxis22 = _JoyAxis22;
        }
      }
      
      [System.Serializable]
      public class _JoyButtonDown1 : SdlSimple.sdlevent {
        public readonly int _JoyButtonDown11;
        [DebuggerNonUserCode]
        public _JoyButtonDown1(int _JoyButtonDown11) : 
            base(7) {
          this._JoyButtonDown11 = _JoyButtonDown11;
        }
      }
      
      [System.Serializable]
      public class _JoyButtonDown2 : SdlSimple.sdlevent {
        public readonly int _JoyButtonDown21;
        [DebuggerNonUserCode]
        public _JoyButtonDown2(int _JoyButtonDown21) : 
            base(8) {
          this._JoyButtonDown21 = _JoyButtonDown21;
        }
      }
      
      [System.Serializable]
      public class _JoyButtonUp1 : SdlSimple.sdlevent {
        public readonly int _JoyButtonUp11;
        [DebuggerNonUserCode]
        public _JoyButtonUp1(int _JoyButtonUp11) : 
            base(9) {
          this._JoyButtonUp11 = _JoyButtonUp11;
        }
      }
      
      [System.Serializable]
      public class _JoyButtonUp2 : SdlSimple.sdlevent {
        public readonly int _JoyButtonUp21;
        [DebuggerNonUserCode]
        public _JoyButtonUp2(int _JoyButtonUp21) : 
            base(10) {
          this._JoyButtonUp21 = _JoyButtonUp21;
        }
      }
    }

    [System.Serializable]
    internal partial class Unload360Handler : FastFunc<Microsoft.FSharp.Core.Tuple<IntPtr[],bool[]>,Unit> {
      /// <summary>
      /// unload360Pcx creates one instance and applies it to each pair recorded by store360.
      /// </summary>
      public Unload360Handler() {
      }
    }

    /// <summary>
    /// Initialiser for store360's flag array: every slot starts false.
    /// </summary>
    [System.Serializable]
    internal class FalseFunc : FastFunc<int, bool> {
      public FalseFunc() {
      }
      public override bool Invoke(int x) {
        return false;
      }
    }

    /// <summary>
    /// Initialiser for store360's pointer array: every slot starts as a zero pointer.
    /// </summary>
    [System.Serializable]
    internal class ZeroPointerFunc : FastFunc<int, System.IntPtr> {
      public ZeroPointerFunc() {
      }
      public override IntPtr Invoke(int x) {
        return new IntPtr();
      }
    }

    /// <summary>
    /// unloadPcx uses this to release each block that store allocated with AllocHGlobal.
    /// </summary>
    [System.Serializable]
    internal class FreePointerHandler : FastFunc<System.IntPtr,Unit> {
      public FreePointerHandler() {
      }
      public override Unit Invoke(IntPtr pointer) {
        System.Runtime.InteropServices.Marshal.FreeHGlobal(pointer);
        return null;
      }
    }
}

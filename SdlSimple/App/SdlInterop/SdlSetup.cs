/*
 * The static constructor gives the SdlSimple module's shared state its starting values: empty
 * stored-image and draw-event lists, zero size and depth, windowed mode, no-op fire handlers, zero
 * screen and buffer pointers, and zeroed timing counters. It also creates an event pair, a frame
 * stopwatch, a draw context named "draw" and a delayed startup workflow.
 */
namespace App.SdlInterop
{
    static class SdlSetup
    {
        internal static System.IntPtr _init;
        internal static readonly Microsoft.FSharp.Core.Tuple<Microsoft.FSharp.Core.FastFunc<SdlSimple.sdlevent,Microsoft.FSharp.Core.Unit>,Microsoft.FSharp.Control.IEvent<Microsoft.FSharp.Control.Handler<SdlSimple.sdlevent>,SdlSimple.sdlevent>> SdlEventSource;
        internal static readonly System.Diagnostics.Stopwatch FrameTimer;
        internal static readonly SdlSimple.DrawMonad DrawContext;
        internal static readonly Microsoft.FSharp.Control.Async<Microsoft.FSharp.Core.Unit> StartupAsync;
        static SdlSetup()
        {
            SdlSimple.storedPcxListValue=Microsoft.FSharp.Collections.List<System.IntPtr>.uniq_Empty;
            SdlSimple.stored360PcxListValue=Microsoft.FSharp.Collections.List<Microsoft.FSharp.Core.Tuple<System.IntPtr[],bool[]>>.uniq_Empty;
            SdlSimple.drawEventListValue=Microsoft.FSharp.Collections.List<Microsoft.FSharp.Core.Tuple<string,Microsoft.FSharp.Core.FastFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>>>.uniq_Empty;
            SdlSimple.heightValue=0;
            SdlSimple.widthValue=0;
            SdlSimple.depthValue=0;
            SdlSimple.fullScreenValue=false;
            // fireFunc and drawFireFunc start as the NoOp types, so calls through them reach these
            // objects until other handlers are assigned.
            SdlSimple.fireFunc=new SdlSimple.NoOpEventHandler();
            SdlSimple.drawFireFunc=new SdlSimple.NoOpDrawHandler();
            SdlSimple.screenPtr=System.IntPtr.Zero;
            SdlSimple.bufferPtr=System.IntPtr.Zero;
            // create returns a pair: a trigger function that fires an sdlevent and the event that
            // subscribers attach to.
            SdlEventSource=Microsoft.FSharp.Control.EventModule.create<SdlSimple.sdlevent>();
            // SdlSimple.EventChannel returns that pair: its event is events' until SdlSimpleSetup makes another.
            SdlSimple.eventsSource=SdlSimple.EventChannel.Item2;
            // A new Stopwatch is not running; it measures nothing until Start is called.
            FrameTimer=new System.Diagnostics.Stopwatch();
            SdlSimple.millisecondsValue=0L;
            SdlSimple.frameCount=0;
            SdlSimple.fpsValue=0;
            DrawContext=new SdlSimple.DrawMonad("draw");
            Microsoft.FSharp.Control.AsyncBuilder builder=Microsoft.FSharp.Core.Pervasives.@async;
            // Delay defers the SdlStartup body, so it runs only when StartupAsync is started, not
            // here.
            StartupAsync=builder.Delay<Microsoft.FSharp.Core.Unit>(new SdlSimple.SdlStartup(builder));
        }
    }
}

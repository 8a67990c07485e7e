// Stand-in for the host's Sitecore.Mvc.Presentation.RenderingContext: the rendering being rendered now (entered around each rendering, innermost first).
using System;
using System.Collections.Generic;

namespace Sitecore.Mvc.Presentation
{
    public class RenderingContext
    {
        [ThreadStatic]
        private static Stack<RenderingContext> s_Stack;

        public Rendering Rendering { get; set; }

        public static RenderingContext CurrentOrNull => s_Stack != null && s_Stack.Count > 0 ? s_Stack.Peek() : null;

        public static RenderingContext Current => CurrentOrNull ?? throw new InvalidOperationException("There is no current rendering context.");

        public static IDisposable EnterContext(Rendering rendering)
        {
            (s_Stack = s_Stack ?? new Stack<RenderingContext>()).Push(new RenderingContext { Rendering = rendering });
            return new Exit();
        }

        private class Exit : IDisposable
        {
            public void Dispose() => s_Stack.Pop();
        }
    }
}

using GameEngine;

namespace Example
{
    /// <summary>
    /// Starts the engine with the example screen; Escape ends it.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Engine engine = new Engine();
            engine.AddScreen(new ExampleScreen(engine));
            engine.Run();
        }
    }
}

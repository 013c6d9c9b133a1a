using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Artemis.GuiComponents.Utils
{
    /// <summary>
    /// Each new instance gets a fresh Id from its initializer. A deserialized instance keeps that
    /// fresh Id only when the incoming JSON carries no Id.
    /// </summary>
    public class DrawingOptions
    {
        /// <summary>
        /// The requested with of the view
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// The requested height of the view
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// A Guid to ensure we can ignore old messages of rendering.
        /// It sometimes happens that messages flow might be disturbed by various events, which makes it possible for the client to receive message in the wrong order.
        /// This can be handled using the id and a timestamp to ignore "old" drawing messages, assuming that a new drawing-request with exactly the same viewport will not happen.
        /// </summary>
        public string Id { get; set; } = Guid.NewGuid().ToString();
    }
}

/*
 * Center coordinates, color and shape of an info-layer contributor, all held as strings, so
 * numeric use needs parsing.
 */
namespace StyxModels
{
    public class StyxInfolayercontribProperties
    {
        public string CenterXInM { get; set; }
        public string CenterYInM { get; set; }
        public string Color { get; set; }
        public string Shape { get; set; }
    }
}

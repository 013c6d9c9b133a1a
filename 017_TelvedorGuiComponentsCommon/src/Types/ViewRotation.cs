/*
 * Holds a public Rotation field created with its default constructor.
 */
using Telvedor.Services.Resolutions;

namespace Telvedor.GuiComponents.Common.Types
{
    public class ViewRotation
    {
        public Rotation Rotation = new Rotation();
    }
}

/*
 * Same shape as ViewRotation: a public Rotation field, default-constructed.
 */
using Telvedor.Services.Resolutions;

namespace Telvedor.GuiComponents.Common.Types
{
    public class WindowRotation
    {
        public Rotation Rotation = new Rotation();
    }
}

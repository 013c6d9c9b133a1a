/*
 * Wraps an optional LimaniDevice entry, which is null unless set.
 */
namespace Telvedor.GuiComponents.Common.Types.Styles;

public class Picture
{
    public LimaniDevice? LimaniDevice { get; set; }
}

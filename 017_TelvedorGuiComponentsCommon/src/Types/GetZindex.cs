/*
 * Maps a popup type to the z-index its popup is drawn with. Warning, Error, FatalError and Wink
 * use Zindex enum values, Information and the acknowledgeable types use fixed numbers, and
 * ClearAll or any unlisted value falls back to Zindex.None.
 */
using Telvedor.GuiComponents.Common.Interfaces;

namespace Telvedor.GuiComponents.Common.Types
{
    public static class GetZindex
    {
        public static int Get(PopupTypes type)
        {
            switch (type)
            {
                case PopupTypes.Information:
                    return 1050;
                case PopupTypes.Warning:
                    return (int)Zindex.Warning;
                case PopupTypes.Error:
                    return (int)Zindex.Error;
                case PopupTypes.FatalError:
                    return (int)Zindex.FatalError;
                case PopupTypes.Wink:
                    return (int)Zindex.Wink;
                case PopupTypes.AcknowledgeableWarning:
                case PopupTypes.AcknowledgeableInformation:
                case PopupTypes.AcknowledgeableError:
                    // Information, at 1050, therefore stacks above all three acknowledgeable types
                    // at 1040.
                    return 1040;
                case PopupTypes.ClearAll:
                default:
                    return (int)Zindex.None;
            }
        }
    }
}

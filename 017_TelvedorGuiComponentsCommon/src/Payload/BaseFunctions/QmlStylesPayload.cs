/*
 * Groups style data for the QML front end: a picture list, colors, styles and popup settings. All
 * four are public fields initialised to new instances, so none is null unless assigned.
 */
using System.Collections.Generic;

using Telvedor.GuiComponents.Common.Types;

namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class QmlStylesPayload
{
    public List<Types.Styles.Picture> Pictures = new List<Types.Styles.Picture>();

    public Colors Colors = new Colors();

    public Types.Styles.Styles Styles = new Types.Styles.Styles();

    public PopupSettings PopupSettings = new PopupSettings();
}

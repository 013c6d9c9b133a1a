/*
 * Adds content to an AngleSharp info-layer XML document for a given viewport; DataChanged signals
 * that the contributor's data has changed.
 */
using AngleSharp.Xml.Dom;
using System;

namespace Artemis.GuiComponents.Common.InfoLayerContributor;

public interface IInfoLayerContributor
{
    event EventHandler DataChanged;

    string Name { get; }

    void ContributeToInfoLayer(IXmlDocument infoLayer, ViewPortConfiguration viewPortConfiguration);
}

/*
 * Sends a serialized request to a topic with a timeout and quality level, and returns a string
 * result.
 */
using NorroZa.Common.Models;

namespace NorroZa.Common.Interfaces;

public interface INorroZaRequester : IDisposable
{
    Task<string> Request(string topic, string serializedRequest, TimeSpan timeout, QualityOfServiceLevel qualityOfServiceLevel = QualityOfServiceLevel.AtMostOnce);
}

namespace NorroZa.Common.Models;

/// <summary>
/// Values 0 to 2 follow the MQTT QoS levels.
/// </summary>
public enum QualityOfServiceLevel
{
    /// <summary>
    /// At most once - Fire and Forget
    /// </summary>
    AtMostOnce = 0,
    
    /// <summary>
    /// At least once - Acknowledged delivery 
    /// </summary>
    AtLeastOnce = 1,
    
    /// <summary>
    /// Exactly once - Assured delivery
    /// </summary>
    ExactlyOnce = 2
}

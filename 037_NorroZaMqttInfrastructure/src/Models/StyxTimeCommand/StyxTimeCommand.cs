/*
 * Command holding a list of time stamps and a send protocol, plus two defaults: the type
 * SendDebugTimeOff and a send interval of 60000 ms, which is one minute.
 */
using System.Collections.Generic;
using Telvedor.Common.Time;

namespace NorroZa.Mqtt.Infrastructure.Models.StyxTimeCommand;

public class StyxTimeCommand
{
    public List<CommandTimeStamp> TimeStamps { get; set; } = new List<CommandTimeStamp>();

    public StyxTimeCommandType Type { get; set; } = StyxTimeCommandType.SendDebugTimeOff;

    public int SendIntervalMs { get; set; } = 60000;

    public StyxTimeSendDebugProtocol SendProtocol { get; set; }
}

namespace Telvedor.Common.Time;

/// <summary>
/// One time stamp of a STYX time command, carried in the command's list.
/// </summary>
public class CommandTimeStamp
{
}

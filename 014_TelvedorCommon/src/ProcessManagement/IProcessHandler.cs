/*
 * Contract for stopping running processes by name and starting detached processes from a
 * ProcessStartInfo, separately or together.
 */
using System.Diagnostics;

namespace Telvedor.Common.ProcessManagement;

public interface IProcessHandler
{
    void StopAllRunningProcesses(string name);
    void StartDetachedProcess(ProcessStartInfo processStartInfo);
    void StopAllRunningProcessesAndStartDetachedProcess(string processNameToStop, ProcessStartInfo processStartInfo);
}

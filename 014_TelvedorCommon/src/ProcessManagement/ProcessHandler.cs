/*
 * Stops processes by name and launches new ones without waiting for them. A kill error is logged
 * for that process and the loop moves on, a start error is logged, and a null or empty input
 * returns at once. The combined method kills first, then starts.
 */
using System.Diagnostics;
using Serilog;

namespace Telvedor.Common.ProcessManagement;

public class ProcessHandler : IProcessHandler
{
    private const string DebugInfo = "ProcessHandler";

    public void StopAllRunningProcesses(string name)
    {
        Log.Debug("{Class} StopAllRunningProcesses: {Process}", DebugInfo, name);
        // Null or empty names are ignored without querying the process list.
        if (string.IsNullOrEmpty(name))
            return;

        var processesToStop = Process.GetProcessesByName(name);

        foreach (var process in processesToStop)
        {
            Log.Debug("{Class} Process to kill: {Processname} {Processid}", DebugInfo, process, process.Id);
            try
            {
                // Kill requests termination and returns without waiting for exit, so the process
                // may still be alive when the loop ends.
                process.Kill();
            }
            catch (Exception e)
            {
                Log.Error("{Class} Exception during killing the process {Processname}. {Exception}", DebugInfo,
                    process, e.Message);
            }
        }
    }

    public void StartDetachedProcess(ProcessStartInfo processStartInfo)
    {
        Log.Debug("{Class} StartDetachedProcess", DebugInfo);
        if (processStartInfo is null)
        {
            Log.Debug("{Class} ProcessStartInfo must not be null", DebugInfo);
            return;
        }

        Log.Information("{Class} Start process with {Processname} {Processarguments}", DebugInfo,
            processStartInfo.FileName, processStartInfo.Arguments);
        try
        {
            // The returned Process is discarded, so nothing waits on or tracks the started
            // process.
            Process.Start(processStartInfo);
        }
        catch (Exception e)
        {
            Log.Error("{Class} Exception during startup detached process {Processname}. {Exception}", DebugInfo,
                processStartInfo.FileName, e.Message);
        }
    }

    /// <summary>
    /// Stop all running processes by its name and start new detached process.
    /// </summary>
    /// <param name="processNameToStop">name of processes which should be terminated.</param>
    public void StopAllRunningProcessesAndStartDetachedProcess(string processNameToStop, ProcessStartInfo processStartInfo)
    {
        // Stopping first keeps a new process whose name matches processNameToStop from being
        // killed by this same call; since Kill does not wait, the old one may briefly overlap it.
        StopAllRunningProcesses(processNameToStop);
        StartDetachedProcess(processStartInfo);
    }
}

/*
 * Contract for queuing shots for matching, with the per-shot result passed to a callback. It also
 * raises events for misses and for shots redeclared as own.
 */
using Artemis.Common.DataModels;
using System;

namespace Artemis.Common.Interfaces;

public interface IShotValidator
{
    event EventHandler<MissedShot> MissDetected;
    event EventHandler<ArtemisShot> RedeclareMissAsOwnShot;
    event EventHandler<ArtemisShot> RedeclareCrossShotAsOwnShot;
    void EnqueueShotToMatch(ArtemisShot shot, ProcessShotCallback processShotCallback);

    public delegate void ProcessShotCallback(ArtemisShot shot, bool isOwnShot);
}

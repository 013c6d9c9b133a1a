using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using System;

namespace Artemis.RemoteControl.Client
{
    /// <summary>
    /// Common surface for anything that drives an exercise; the athlete monitor and legacy range
    /// proxy clients both extend it.
    /// </summary>
    public interface IExerciseControllerClient
    {
        event EventHandler<ExerciseViewData> ExerciseViewDataChanged;
        event EventHandler<string> PrintStreamDataReceived;
        event EventHandler<ArtemisShot> CrossShotDetected;

        /// <summary>
        /// The current exercise viewing data. Used for a client that doesn't want to observe events.
        /// </summary>
        ExerciseViewData CurrentExerciseViewData { get; }

        void ConnectToPrintStream();

        /// <summary>
        /// Produces one simulated shot on the connected exercise.
        /// </summary>
        void SimulateSingleShot();
    }
}

/*
 * Special event carrying the shots of an annulled series. The constructor only sets the title key,
 * and the shot list starts empty.
 */
using Artemis.Common.DataModels;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents
{
    public class AnulledAndRepeatedSeriesEvent : ExerciseSpecialEvent
    {
        public AnulledAndRepeatedSeriesEvent()
        {
            Title = "i18n.ExerciseSpecialEvent.AnulledAndRepeatedSeries";
        }

        public List<ArtemisShot> AnulledSeries { get; set; } = new List<ArtemisShot>();
    }
}

/*
 * Carries an array of ExerciseRef, so a batch of exercises is named only by their ids.
 */
namespace StyxModels
{
    public class Send2Rangeprinter
    {
        public ExerciseRef[] exercises { get; set; }
    }
}

/*
 * Carries only an exercise identifier, so an exercise can be named without its full record.
 */
namespace StyxModels
{
    public class ExerciseRef
    {
        public string exerciseId { get; set; }
    }
}

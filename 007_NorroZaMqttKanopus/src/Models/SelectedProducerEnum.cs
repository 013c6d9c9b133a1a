/*
 * ExerciseController is pinned to 0, which makes it the default of any unset field of this enum
 * type.
 */
namespace NorroZa.Mqtt.Kanopus.Models
{
    public enum SelectedProducerEnum
    {
        ExerciseController = 0,
        BravorioRank = 1,  
    }
}

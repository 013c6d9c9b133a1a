/*
 * Request listing lane numbers as an array, which stays null until set.
 */
namespace RangeOperations.Common.Models
{
    public class GetLaneDeviceRequest
    {
        public int[] Lanes { get; set; }
    }
}

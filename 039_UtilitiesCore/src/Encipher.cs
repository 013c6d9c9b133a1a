/*
 * Encodes an integer as value*991 + value%983 and recovers it by dividing by 991, e.g. 5 becomes
 * 4960 and back 5; IsIntegerValid recomputes this to check.
 */
namespace UtilitiesCore
{
    public static class Encipher
    {
        #region public API
        public static int EncipherInteger(int value)
        {
            return (value * 991) + (value % 983);
        }

        public static bool IsIntegerValid(int value)
        {
            int check = value / 991;
            return (check * 991) + (check % 983) == value;
        }

        public static int DecipherInteger(int value)
        {
            return value / 991;
        }

        #endregion
    }
    
}

/*
 * Converts between numeric types by clamping out-of-range values to the target type's limits
 * instead of letting the cast wrap or overflow.
 */
namespace ShareLib.Types
{
    public static class RoundDown
    {
        /// <summary>
        /// 런타임 오버플로우 체크 또한 명시적으로 날려서 최대-최소값으로 넣을 수 있다. 
        /// double의 범위가 int 범위를 벗어날 수 있기 때문
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int DoubleToInt32(double value)
        {
            // In-range values are cast, which truncates toward zero: 3.9 becomes 3, -2.7 becomes
            // -2, and 3e9 is clamped to int.MaxValue.
            if(int.MaxValue < value) return int.MaxValue;
            else if(int.MinValue > value) return int.MinValue;
            else return (int)value;
        }

        public static long DoubleToInt64(double value)
        {
            if (long.MaxValue < value) return long.MaxValue;
            else if (long.MinValue > value) return long.MinValue;
            else return (long)value;
        }

        public static int Int64ToInt32(long value)
        {
            if (int.MaxValue < value) return int.MaxValue;
            else if (int.MinValue > value) return int.MinValue;
            else return (int)value;
        }
    }
}

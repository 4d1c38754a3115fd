/*
 * Random helpers built on UnityEngine.Random.
 */
namespace QFramework
{
    using UnityEngine;

    public static class ProbilityHelper
    {
        /// <summary>
        /// 随机从多个值中选择一个
        /// </summary>
        public static T RandomValueFrom<T>(params T[] values)
        {
            return values[Random.Range(0, values.Length)];
        }
        
        /// <summary>
        /// 百分概率
        /// </summary>
        public static bool PercentProbability(int percent)
        {
            // Draws 0 to 999, scaled to 0.000 to 0.999, and compares it with percent / 100.
            // Percent 25 passes about 250 of 1000 draws; 0 never passes and 100 always does.
            return Random.Range(0, 1000) * 0.001f < percent * 0.01f;
        }
            
        
    }
}

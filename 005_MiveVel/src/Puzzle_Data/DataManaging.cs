/*
 * Formats a level number as a zero-padded four-digit file name, for example level_0007 for 7.
 */
namespace Puzzle_Data
{
    using UnityEngine;

    public static class DataManaging
    {
        public static string Filename_Level(int level, bool isTest = false)
        {
            var filename = string.Format("level_{0:D4}", level);
            Debug.Log("DataManaging : " + filename);
            return filename;
        }
    }
}

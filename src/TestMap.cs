/*
 * Static holder for a test level name, empty until set.
 */
using UnityEngine;

public class TestMap {
    public static string testLevelName = string.Empty;
}

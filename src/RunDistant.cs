/*
 * Holds a shared run distance and returns it truncated to an int, so 12.9 gives 12.
 */
using UnityEngine;

public class RunDistant
{
    public static float bodhiDistant = 0;//判断那个人行走距离远
    public static int  GetRunDistant()
    {
        return  (int)bodhiDistant;
    }
}

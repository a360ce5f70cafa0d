/*
 * Stores one static death type number, set by SetDeadType and returned by GetDeadType.
 */
using UnityEngine;

public class DeadInfo {

    private static int deadType;

    public static int GetDeadType () {
        return deadType;
    }

    public static void SetDeadType ( int deadtype ) {
        deadType = deadtype;
    }

}

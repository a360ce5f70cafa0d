/*
 * Marks the first GlobelMember.playerList entry whose id equals userID as dead; an unmatched id
 * changes nothing.
 */
using JsonFx.Json;
using UnityEngine;

public class AIBehavior {
    
    public static void SetAIDead ( string userID ) {
        for ( int i = 0; i < GlobelMember.playerList.Count; i ++ ) {
            if ( userID == GlobelMember.playerList[i].id ) {
                GlobelMember.playerList[i].isDead = true;
                break;
            }
        }
    }
}

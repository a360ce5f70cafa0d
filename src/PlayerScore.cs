/*
 * A static tally for one run: AddCoin and AddCollection accumulate during play, GetScore and
 * GetGold turn the totals and RunDistant.bodhiDistant into results, and ClearScore resets
 * everything, including the distance.
 */
using UnityEngine;

public class PlayerScore
{
    /// <summary>
    /// Type 0 example: 10 coins, 15 jump points and a distance of 100.5 give 20 + 150 + 502.5,
    /// truncated to 672; any other type returns coinSum + jumpCoinSum.
    /// </summary>
    public static int GetScore ( int type ) {
        if ( type == 0 ) {
            distant = RunDistant.bodhiDistant;
            
            totalScore =( int )( coinSum * 2 + jumpCoinSum * 10 + distant * 5 );
            return totalScore;
        }
        return coinSum + jumpCoinSum;
    }

    private static int[] totalCoins = new int[] { 100, 100, 130, 290, 270, 330, 95, 100, 220, 280, 325, 410, 100, 110, 200, 160, 270, 270, };
    public static int GetGold ( int score ) {
        // currAtt of shop entry 4 acts as a percentage; with the numbers above and currAtt 100,
        // gold is 85, so 672 becomes 842 and the result is 16.
        int gold = ( int ) ( ( coinSum + jumpCoinSum * 5 ) * GlobalManager.instance.shopController.GetShopModeByShopId ( 4 ).currAtt/100.0f );
        score += gold * 2;
        return score / 50;
    }

    public static void ClearScore () {
        coinSum = 0;
        jumpCoinSum = 0;
        collectionSum = 0;
        distant = 0;

        totalScore = 0;
        RunDistant.bodhiDistant = 0;
    }

    private static int coinSum = 0;
    private static int jumpCoinSum = 0;
    private static float distant = 0;
    private static int collectionSum = 0;
    private static int totalScore = 0;

    public static void AddCoin ( int count, int type ) {
        if ( type == 0 ) {
            coinSum += count;
        } else if ( type == 1 ) {
            // Jump coins are stored already multiplied by 5.
            jumpCoinSum += count * 5;
        }
    }

    public static void AddCollection ( int count ) {
        collectionSum += count;
    }

    /// <summary>
    /// The name is a world letter followed by a one-digit level, and each world takes six table
    /// slots; e3 reads index 8, which is 220, and an unknown world gives -1.
    /// </summary>
    public static int GetTotalCoins ( string sceneName ) {
        string world = sceneName.Substring ( 0, 1 );
        int level = int.Parse ( sceneName.Substring ( 1, 1 ) );
        switch ( world ) {
            case "y":
                return totalCoins[level - 1];

            case "e":
                return totalCoins[6 + level - 1];

            case "p":
                return totalCoins[12 + level - 1];

            default:
                break;
        }
        return -1;
    }

}

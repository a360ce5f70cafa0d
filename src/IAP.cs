/*
 * Binds three native functions linked into the player binary through DllImport "__Internal"; on
 * Start it calls BuyPro only when CanPurchase returns true.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IAP : MonoBehaviour
{

    [DllImport ( "__Internal", EntryPoint = "CanPurchase" )]
    private static extern bool CanPurchase ();

    [DllImport ( "__Internal", EntryPoint = "BuyPro" )]
    private static extern void BuyPro ();

    [DllImport ( "__Internal", EntryPoint = "ShowDetail" )]
    private static extern void ShowDetail ();

    void OnGUI () {
    }

    // Use this for initialization
    void Start () {
        if ( CanPurchase () ) {
            BuyPro ();
        } else {
        }
    }

    public void FinishBuy ( string param ) {
    }
}

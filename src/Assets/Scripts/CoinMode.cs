/*
 * Coin kinds by name, with fixed integer values 0 to 4.
 */
using System;
using UnityEngine;

[Serializable]
public enum CoinMode
{
    Normal = 0,
    TimeCoin = 1,
    RainbowCoin = 2,
    X2 = 3,
    X3 = 4,
}

/*
 * Keeps the coin count behind a scene-wide instance set in Awake, and writes it to a UI text on
 * each AddCoin.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsManager : MonoBehaviour
{
    [SerializeField]
    Text CoinsCountText;
    public int coinsCount { get; private set; }

    public static CoinsManager instance { get; private set; }

    private void Awake()
    {
        instance = this;
    }

    public void AddCoin()
    {
        coinsCount++;
        ShowCoins();
    }

    public void ShowCoins()
    {
        CoinsCountText.text = coinsCount.ToString();
    }
}

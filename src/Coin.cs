/*
 * Copies the player's coin count into a Text every frame, skipping frames until both player data
 * and the label exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coin : MonoBehaviour
{
    public Text coinText;

    // Update is called once per frame
    void Update()
    {
        if (PlayerDataManager.playerData != null && coinText != null)
        {
            coinText.text = string.Empty + PlayerDataManager.playerData.GetCoin();
        }
    }
}

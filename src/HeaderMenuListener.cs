using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The header over the menus: coins and the current fighter's avatar. It also holds the ring
/// stage that the fight entrance dresses.
/// </summary>
public class HeaderMenuListener : MonoBehaviour
{
    public static HeaderMenuListener Share;

    public GameObject Stage;
    public GameObject StageDisabledObjects;
    // Where collected coins fly to, and the two places they fly from (single and double).
    public GameObject destinationCoins;
    public GameObject OriginCoin;
    public GameObject OriginCoin2;

    public Text coinsText;
    public Image avatar;

    void Awake()
    {
        Share = this;
    }

    void Start()
    {
        updateCoins();
        ChangeAvatar();
    }

    public void updateCoins()
    {
        coinsText.text = GameConstants.getCoins().ToString();
    }

    public void ChangeAvatar()
    {
        // Numbered like the Players/ models: fighter 17 is Avatars/1.
        avatar.sprite = Resources.Load<Sprite>("Avatars/" + (GameConstants.getCurrentPlayer() - 16));
    }
}

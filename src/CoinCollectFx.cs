/*
 * Plays a coin-collection effect. ButtonPressed picks a start marker from the HeaderMenuListener
 * on the object tagged "Header", then the SpawnCoins coroutine spawns `amount` coin copies. It
 * spawns one every `rate` seconds and tweens each to the destination with iTween while a sound
 * plays. Start reads the destination once from the same header.
 * DefaultVersusModeAfterBattleScreen.Share.coinsMultiple chooses the marker at the start and again
 * when SpawnCoins hides it after the last coin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinCollectFx : MonoBehaviour
{

    public GameObject origin, destination;
    public GameObject coin;
    public GameObject CoinFX;
    public int amount = 10;

    public float time = 0.5f;
    public float rate = 0.2f;

    public iTween.EaseType Easetype;

    /// <summary>
    /// Static handle set in Awake, so it points at the instance that awoke most recently.
    /// </summary>
    public static CoinCollectFx Share;

    public AudioSource Aud;

    public Vector3 offsetOrigin, offsetDestination;

    void Awake()
    {
        Share = this;
    }

    private void Start()
    {
        if (GameObject.FindGameObjectWithTag("Header") != null)
        {
            // With no object tagged "Header", destination keeps its Inspector value.
            destination = GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().destinationCoins;
        }
    }
    public void ButtonPressed()
    {
        if (GameObject.FindGameObjectWithTag("Header") != null)
        {
            if (DefaultVersusModeAfterBattleScreen.Share.coinsMultiple)
            {
                GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().OriginCoin2.SetActive(true);
                origin = GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().OriginCoin2;
            }
            else
            {
                GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().OriginCoin.SetActive(true);
                origin = GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().OriginCoin;
            }
        }
        // The coroutine starts even when no header is found, and origin then keeps its earlier or
        // Inspector value.
        StartCoroutine(SpawnCoins());
    }
	
	IEnumerator SpawnCoins() {
        CoinFX.SetActive(true);
        // The wait runs after every coin, including the last, so with amount 10 and rate 0.2
        // CoinFX stays on for about 2 seconds.
        for (int i = 0; i < amount; i++)
        {
            GameObject newCoin = Instantiate(coin, origin.transform.position, Quaternion.identity);
            newCoin.transform.SetParent(origin.transform);
            newCoin.transform.position = origin.transform.position + offsetOrigin;
            // SetParent keeps the world scale by changing localScale, so resetting it to one makes
            // the coin take the origin's own scale.
            newCoin.transform.localScale = new Vector3(1, 1, 1);
            // ignoretimescale keeps the flight moving while Time.timeScale is zero, and time is
            // its length in seconds.
            iTween.MoveTo(newCoin, iTween.Hash("position", destination.transform.position + offsetDestination, "easetype", Easetype, "ignoretimescale", true, "time", time));
            Aud.Play();
            // Each coin is destroyed one second after its flight ends, which is 1.5 s with time
            // 0.5.
            Destroy(newCoin, time + 1f);
            yield return new WaitForSeconds(rate);
        }
        CoinFX.SetActive(false);
        // The header is looked up again because it may be gone after the waits, and GetComponent
        // on a missing object would throw.
        if (GameObject.FindGameObjectWithTag("Header") == null) yield break;
        if (DefaultVersusModeAfterBattleScreen.Share.coinsMultiple)
        {
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().OriginCoin2.SetActive(false);
            origin = GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().OriginCoin2;
        }
        else
        {
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().OriginCoin.SetActive(false);
            origin = GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().OriginCoin;
        }

    }
}
